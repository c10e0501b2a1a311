/*
 * Surge yields gold and souls. Under relic 112, being siphoned refunds half of the siphoned souls.
 */
using UnityEngine;

public class Pens : Building
{
    public int surgeGold;
    public int surgeSoul;

    protected override void BuildingSpecialSacrifice()
    {

    }

    protected override void BuildingSpecialBeSiphoned(int siphonSoul)
    {
        if (relicManager.CheckRelicActive(112))
        {
            // Integer division rounds down: 7 siphoned souls returns 3.
            AddSoul(siphonSoul / 2);
        }
    }

    protected override void BuildingSpecialSurge()
    {
        GoldManager.Instance.AddGold(surgeGold);
        ProduceNumberController.instance.SpawnProduceGoldNumber(surgeGold, transform.position);
        AddSoul(surgeSoul);
        // Refreshes the soul display after AddSoul.
        UpdateSoulText();
    }
}

/*
 * Acts only on battle cry: it raises the shared explodeRate by 1 and the overdrive building cap by
 * 2, then refreshes both displays.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class Commander_29_Battery : Building
{
    protected override void BuildingSpecialAwake()
    {

    }
    protected override void BuildingSpecialProduce()
    {

    }
    protected override void BuildingSpecialBattleCry()
    {
        buildingManager.explodeRate = buildingManager.explodeRate + 1;
        commanderManager.UpdateExplodeRateText();

        buildingManager.MaxOverdriveBuildings = buildingManager.MaxOverdriveBuildings + 2;
        buildingManager.UpdateOverdriveText();

        // The trait text uses the rate after the increment above.
        CommanderManager.instance.traitText.text = LanguageDynamic.CombineText("TalentDesc_29_0", buildingManager.explodeRate);

    }
    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }
    private void SellEffect()
    {

    }
}

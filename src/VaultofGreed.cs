/*
 * Surge pays gold at goldPerSoul for each stored soul. Relic 110 raises its soul limit at Start.
 */
using UnityEngine;

public class VaultofGreed : Building
{
    public float goldPerSoul;

    protected override void BuildingSpecialStart()
    {
        if (RelicManager.instance.CheckRelicActive(110))
        {
            soulLimit += 1001;
        }
    }

    protected override void BuildingSpecialSacrifice()
    {

    }

    protected override void BuildingSpecialSurge() // 聚集
    {
        // Gold is rounded to the nearest integer, while the floating number gets the unrounded
        // value. Example: 0.5 × 7 = 3.5 rounds to 4.
        GoldManager.Instance.AddGold(Mathf.RoundToInt(goldPerSoul * currentSoul));
        ProduceNumberController.instance.SpawnProduceGoldNumber(goldPerSoul * currentSoul, transform.position);
    }
}

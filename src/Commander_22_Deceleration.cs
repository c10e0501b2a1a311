/*
 * Production pays its input cost from gold or parts depending on inputCostType. Only the parts
 * path, when affordable, also subtracts one from the enemy spawner's timer.
 */
using UnityEngine;

public class Commander_22_Deceleration : Building
{
    protected override void BuildingSpecialAwake()
    {
    }

    protected override void BuildingSpecialProduce()
    {
        // The gold path only spends and has no further effect.
        if (inputCostType == 1 && GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost, false);
        }

        if (inputCostType == 2 && PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost, false);

            EnemySpawnerNew.instance.timer -= 1;
        }
    }

    protected override void BuildingSpecialBattleCry()
    {
    }

    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }

    void SellEffect()
    {
    }
}

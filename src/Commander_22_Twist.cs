/*
 * When the parts cost is paid, production adds 20 progress to each building that
 * GetBuildingsInColumn returns with a positive basic produce speed. The gold cost path only
 * spends.
 */
using UnityEngine;

public class Commander_22_Twist : Building
{
    protected override void BuildingSpecialAwake()
    {
    }

    protected override void BuildingSpecialProduce()
    {
        if (inputCostType == 1 && GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost, false);
        }

        if (inputCostType == 2 && PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost, false);

            foreach (Building building in GetBuildingsInColumn())
            {
                Debug.Log(building.buildingName);
                // Buildings whose basic produce speed is zero or less get no progress.
                if (building.basicProduceSpeed > 0)
                {
                    building.currentProgress += 20.0f;
                }
            }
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

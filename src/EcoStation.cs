/*
 * Spends gold to open one cell on each production cycle.
 */
using UnityEngine;

public class EcoStation : Building
{

    protected override void BuildingSpecialAwake()
    {

    }

    protected override void BuildingSpecialProduce()
    {
        // Acts only when the cost type is gold (1); any other inputCostType makes every cycle do
        // nothing, and Awake does not set it.
        if (inputCostType == 1 && GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost);
            CellManager.Instance.OpenCells(1);
        }
    }

    protected override void BuildingSpecialInputCostBonus()
    {
        if (isOverdrive)
        {
        }
    }
}

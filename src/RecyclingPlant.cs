/*
 * Sells parts for gold. Each cycle that can pay currentInputCost parts adds basicGoldProduction
 * gold and shows it as a floating number.
 */
using UnityEngine;

public class RecyclingPlant : Building
{
    public int basicGoldProduction;
    protected override void BuildingSpecialAwake()
    {

    }

    protected override void BuildingSpecialProduce()
    {
        // If parts are short, nothing is deducted or produced that cycle.
        if (PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost);
            GoldManager.Instance.AddGold(basicGoldProduction);
            ProduceNumberController.instance.SpawnProduceGoldNumber(basicGoldProduction, transform.position);
        }
    }

    protected override void BuildingSpecialInputCostBonus()
    {
    }
}

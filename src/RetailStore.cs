/*
 * Trades parts for gold on each production cycle that can pay currentInputCost parts, and shows
 * the gold gained.
 */
using UnityEngine;

public class RetailStore : Building
{
    public int basicGoldProduction;
    protected override void BuildingSpecialAwake()
    {

    }

    protected override void BuildingSpecialProduce()
    {
        // If parts are short, nothing is spent or earned.
        if (PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost);
            GoldManager.Instance.AddGold(basicGoldProduction);
            ProduceNumberController.instance.SpawnProduceGoldNumber(basicGoldProduction, transform.position);
        }
    }
}

/*
 * Gambles gold: each cycle that can pay currentInputCost gold returns a random amount.
 */
using UnityEngine;

public class StockExchange : Building
{
    public int maxProduceGold;
    protected override void BuildingSpecialAwake()
    {

    }

    protected override void BuildingSpecialProduce()
    {
        if (GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost);
            // The integer overload of Random.Range excludes its max, so the payout runs from 0 to
            // maxProduceGold - 1 and can be less than the cost.
            int randomGold = Random.Range(0, maxProduceGold);
            GoldManager.Instance.AddGold(randomGold);
            ProduceNumberController.instance.SpawnProduceGoldNumber(randomGold, transform.position);
        }
    }

    protected override void BuildingSpecialInputCostBonus()
    {
        if (isOverdrive)
        {
        }
    }
}

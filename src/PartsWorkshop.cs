/*
 * Buys parts with gold. Each production cycle that can pay currentInputCost gold adds produceParts
 * to the stock and shows a label.
 */
using UnityEngine;

public class PartsWorkshop : Building
{
    public int produceParts;
    public float inputCostReducePercentPer100PartsLimit;


    protected override void BuildingSpecialAwake()
    {

    }

    protected override void BuildingSpecialProduce()
    {
        // Nothing is spent unless the full gold cost is available.
        if (GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost);
            PartsManager.instance.AddParts(produceParts);

            string produceText = $"<color=#28FFEF>+{produceParts.ToString()}<sprite=7></color>";
            ProduceNumberController.instance.SpawnProduceText(produceText, transform.position);
        }
    }

    protected override void BuildingSpecialInputCostBonus()
    {
    }
}

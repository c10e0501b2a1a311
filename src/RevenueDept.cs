/*
 * Spends parts cap to gain parts equal to one twentieth of the current stock.
 */
using UnityEngine;

public class RevenueDept : Building
{
    int produceParts;
    protected override void BuildingSpecialAwake()
    {

    }

    protected override void BuildingSpecialProduce()
    {
        // Checks and charges the cap, not the stock.
        if (PartsManager.instance.currentPartsLimit >= currentInputCost)
        {
            PartsManager.instance.SubPartsLimit(currentInputCost);
            // Integer division after the cap is cut: 45 parts gives 2, and a stock under 20 gives
            // 0 even though the cap was still spent.
            produceParts = PartsManager.instance.currentPartsAmount / 20;
            PartsManager.instance.AddParts(produceParts);
            string produceText = $"<color=#28FFEF>+{produceParts.ToString()}<sprite=7></color>";
            ProduceNumberController.instance.SpawnProduceText(produceText, transform.position);
        }
    }
}

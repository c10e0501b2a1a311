/*
 * Produces parts, paying either in parts or in gold depending on inputCostType.
 */
using UnityEngine;

public class TrainingAcademy : Building
{
    public int produceParts;

    protected override void BuildingSpecialAwake()
    {

    }

    protected override void BuildingSpecialProduce()
    {
        // Type 2 charges parts and type 1 charges gold; any other value produces nothing. Both
        // paths add produceParts and show the same label.
        if (inputCostType == 2)
        {
            if (PartsManager.instance.currentPartsAmount >= currentInputCost)
            {
                // When paying in parts, the net change is produceParts minus currentInputCost; for
                // example, a cost of 3 and output of 5 nets 2.
                PartsManager.instance.SubParts(currentInputCost);
                PartsManager.instance.AddParts(produceParts);
                string produceText = $"<color=#28FFEF>+{produceParts.ToString()}<sprite=7></color>";
                ProduceNumberController.instance.SpawnProduceText(produceText, transform.position);
            }
        }
        if (inputCostType == 1)
        {
            if (GoldManager.Instance.currentGold >= currentInputCost)
            {
                GoldManager.Instance.SubGold(currentInputCost);
                PartsManager.instance.AddParts(produceParts);
                string produceText = $"<color=#28FFEF>+{produceParts.ToString()}<sprite=7></color>";
                ProduceNumberController.instance.SpawnProduceText(produceText, transform.position);
            }
        }
    }
}

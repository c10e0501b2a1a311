/*
 * Converts gold into a higher parts cap. Each production cycle that can pay currentInputCost gold
 * raises the parts limit by ProduceLimit and shows a floating label.
 */
using UnityEngine;

public class ConstructionDept : Building
{
    /// <summary>
    /// Amount added to the parts cap on each paid cycle; the label shows the same number.
    /// </summary>
    public int ProduceLimit;
    protected override void BuildingSpecialAwake()
    {

    }

    protected override void BuildingSpecialProduce()
    {
        if (GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost);
            PartsManager.instance.AddPartsLimit(ProduceLimit);

            // Uses sprite index 8, the same label style ExpansionCenter shows for cap increases.
            string produceText = $"<color=#85B6FF>+{ProduceLimit.ToString()}<sprite=8></color>";
            ProduceNumberController.instance.SpawnProduceText(produceText, transform.position);
        }
    }

    protected override void BuildingSpecialInputCostBonus()
    {
        if (isOverdrive)
        {
        }
    }
}

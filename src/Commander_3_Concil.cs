/*
 * Opens one cell on each production, and slows itself down in proportion to the number of active
 * relics.
 */
using UnityEngine;
using TMPro;

public class Commander_3_Concil : Building
{
    private float currentSpecialSpeedBonus;
    protected override void BuildingSpecialUpdate()
    {

    }
    protected override void BuildingSpecialProductionRefresh()
    {

    }
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        currentSpecialSpeedBonus = 0;
        int relicCount = RelicManager.instance.activeRelics.Count;
        if (relicCount > 30)
        {
            relicCount = 30;
        }
        // Each relic adds -0.2 to this building's speed bonus, with the count capped at 30, so the
        // bonus bottoms out at -6. For example, 5 relics give -1.
        currentSpecialSpeedBonus = currentSpecialSpeedBonus - 0.2f * relicCount;
        AddProductionSpeedBonusFromBuildings(this, currentSpecialSpeedBonus);
    }
    protected override void BuildingSpecialProduce()
    {
        // Counts are recalculated first so the comparison uses current values. One cell is opened
        // in both branches; only the label changes, depending on whether the opened count had
        // already reached maxCellCount.
        CellManager.Instance.CalculateCellCount();
        if (CellManager.Instance.openedCellCount < CellManager.Instance.maxCellCount)
        {
            CellManager.Instance.OpenCells(1);
            ProduceNumberController.instance.SpawnProduceText(LanguageDynamic.CombineText("BuildingProduction_36"), this.transform.position);
        }
        else
        {
            CellManager.Instance.OpenCells(1);
            ProduceNumberController.instance.SpawnProduceText(LanguageDynamic.CombineText("BuildingProduction_19_0"), this.transform.position);
        }
    }
}

/*
 * Gains production speed for each adjacent closed cell. On each production it opens one cell
 * through CellManager and shows a floating localized text.
 */
using UnityEngine;

public class Commander_5_Flower : Building
{
    public float speedBonusPerAdjacentClosedCell;
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        // For example, two closed neighbouring cells at 0.1 each add 0.2 to this building's own
        // speed bonus.
        int closeCount = CalculateAdjacentClosedCells();
        AddProductionSpeedBonusFromBuildings(this,closeCount * speedBonusPerAdjacentClosedCell);
    }

    protected override void BuildingSpecialUpdate()
    {
    }

    protected override void BuildingSpecialProductionRefresh()
    {
    }

    protected override void BuildingSpecialProduce()
    {
        // Recounts cells first so openedCellCount is current before it is compared with
        // maxCellCount. Both branches open one cell; they differ only in the text key shown.
        CellManager.Instance.CalculateCellCount();
        if (CellManager.Instance.openedCellCount < CellManager.Instance.maxCellCount)
        {
            CellManager.Instance.OpenCells(1);
            ProduceNumberController.instance.SpawnProduceText(LanguageDynamic.CombineText("BuildingProduction_19"),
                transform.position);
        }
        else
        {
            CellManager.Instance.OpenCells(1);
            ProduceNumberController.instance.SpawnProduceText(LanguageDynamic.CombineText("BuildingProduction_19_0"),
                transform.position);
        }
    }
}

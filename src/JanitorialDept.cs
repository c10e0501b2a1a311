/*
 * Closes empty open cells to lower, permanently, the cost bonus of the other buildings in its
 * column.
 */
using UnityEngine;

public class JanitorialDept : Building
{
    protected override void BuildingSpecialAwake()
    {

    }

    protected override void BuildingSpecialSell()
    {
    }

    protected override void BuildingSpecialProduce()
    {
        // Recounts the cells before counting the empty open ones, which are the only cells the
        // cost can be paid with.
        cellManager.CalculateCellCount();
        int openCellCount = 0;
        foreach (Cell cell in cellManager.cells)
        {
            if (cell.isOpen && cell.currentCellBuilding == null)
            {
                openCellCount++;
            }
        }
        if (openCellCount >= currentInputCost)
        {
            // Example: with currentInputCost 2 and three empty open cells, two cells close and the
            // reduction applies; with only one empty cell nothing happens.
            cellManager.CloseCells(currentInputCost);
            float reduceCostNumber = 0.1f;
            // Random.Range(1, 101) yields 1 to 100, so the relic 136 roll succeeds 20% of the time
            // and raises the cut from 0.1 to 0.5.
            if (relicManager.CheckRelicActive(136) && Random.Range(1, 101) <= 20)
            {
                reduceCostNumber = 0.5f;
            }
            var buildingListInColumn = GetBuildingsInColumn();
            foreach (Building building in buildingListInColumn)
            {
                if (building != this)
                {
                    // Applied again on every paid cycle, so the reductions accumulate.
                    building.permenantCostBonus -= reduceCostNumber;
                }
            }
        }

    }

    protected override void BuildingSpecialInputCostBonus()
    {
        if (isOverdrive)
        {

        }
    }
}

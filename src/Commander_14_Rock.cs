/*
 * Building whose surge adds souls in proportion to the number of empty grid cells.
 */
using UnityEngine;

public class Commander_14_Rock : Building
{
    public int addSoulPerEmptyCell;
    protected override void BuildingSpecialSacrifice()
    {
        if (costSoul == 0) return;

        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
        }
    }
    protected override void BuildingSpecialSurge()
    {
        // The counts are recalculated first so emptyCellCount is current; with addSoulPerEmptyCell
        // 2 and 5 empty cells the surge adds 10.
        CellManager.Instance.CalculateCellCount();
        int emptyCellCount = CellManager.Instance.emptyCellCount;
        AddSoul(addSoulPerEmptyCell * emptyCellCount, true);
    }
}

/*
 * Spawns units on production, with a speed bonus of speedBonusPerEmptyCell times the board's empty
 * cell count, e.g. 0.05 and 6 cells give 0.3.
 */
using UnityEngine;

public class GriffinCamp : Building
{
    private float currentSpecialSpeedBonus = 0;
    public float speedBonusPerEmptyCell = 0;

    protected override void BuildingSpecialProduce()
    {
        SpawnUnit();
    }
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        // Reset each call so the bonus is recomputed, not accumulated.
        currentSpecialSpeedBonus = 0;
        currentSpecialSpeedBonus += speedBonusPerEmptyCell*CellManager.Instance.emptyCellCount;
        AddProductionSpeedBonusFromBuildings(this,currentSpecialSpeedBonus);
    }


}

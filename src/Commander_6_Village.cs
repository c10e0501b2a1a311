/*
 * Produces units, with a speed penalty for each army unit. For example, 10 units at 0.02 each give
 * −0.2.
 */
using UnityEngine;

public class Commander_6_Village : Building
{
    public float speedReducePerArmy;
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int armyCount = UnitManager.instance.armyUnitList.Count;
        AddProductionSpeedBonusFromBuildings(this,-armyCount * speedReducePerArmy);
    }

    protected override void BuildingSpecialProduce()
    {
        SpawnUnit();
    }
}

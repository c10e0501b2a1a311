/*
 * Spawns units each production and gains 0.2 production speed per adjacent Factory, e.g. two
 * factories give 0.4.
 */
using UnityEngine;

public class Monastery : Building
{
    protected override void BuildingSpecialProduce()
    {
        SpawnUnit();
    }
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int factoryNumber = CalculateAdjacentBuildingsByType(BuildingType.Factory);
        if(factoryNumber != 0)
        {
            AddProductionSpeedBonusFromBuildings(this,0.2f * factoryNumber);
        }
    }
}

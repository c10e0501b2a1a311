/*
 * Spawns units on each production and gains 0.1 production speed per Factory counted on the same
 * line, e.g. three give 0.3.
 */
using UnityEngine;

public class Factory : Building
{
    protected override void BuildingSpecialProduce()
    {
        SpawnUnit();
    }

    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int factroyNumber = CalculateSameLineBuildingsByType(BuildingType.Factory);
        if(factroyNumber != 0)
        {
            AddProductionSpeedBonusFromBuildings(this,0.1f*factroyNumber);
        }
    }
}

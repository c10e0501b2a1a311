/*
 * Spawns a unit on each production cycle at no cost, and speeds production by 0.1 for each Light
 * building in its line.
 */
using UnityEngine;

public class DragonCamp : Building
{
    public float damageValue;
    protected override void BuildingSpecialProduce()
    {
        SpawnUnit();
    }

    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int lightCount = CalculateSameLineBuildingsByType(BuildingType.Light);
        if (lightCount != 0)
        {
            // Example: three Light buildings in the line give a 0.3 bonus; with none, the call is
            // skipped.
            AddProductionSpeedBonusFromBuildings(this, 0.1f * lightCount);
        }
    }
}

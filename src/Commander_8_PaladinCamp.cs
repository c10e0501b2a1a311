/*
 * Produces units, with a speed bonus for each building whose rare value is 1.
 */
using UnityEngine;

public class Commander_8_PaladinCamp : Building
{
    public float speedBonusPerLevel1Building;
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int level1BuildingCount = 0;
        foreach (var building in buildingManager.buildingList)
        {
            if (building == null)
                continue;
            // Null entries are skipped above. For example, 5 buildings with rare 1 at 0.04 each
            // give +0.2.
            if (building.rare == 1)
            {
                level1BuildingCount += 1;
            }
        }
        AddProductionSpeedBonusFromBuildings(this,level1BuildingCount * speedBonusPerLevel1Building);

    }

    protected override void BuildingSpecialBattleCry()
    {
        
    }

    protected override void BuildingSpecialUpdate()
    {
        
    }

    protected override void BuildingSpecialProductionRefresh()
    {
    }

    protected override void BuildingSpecialProduce()
    {
        SpawnUnit();
    }
}

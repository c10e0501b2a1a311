/*
 * Produces units, with a speed bonus for each building whose basicProduceSpeed is 0.
 */
using UnityEngine;

public class Commander_7_GargoyleCamp : Building
{
    public float speedBonusPerLevelOneBuilding;
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int level1Num = 0;
        foreach (var building in buildingManager.buildingList)
        {
            // The count includes this building if its own basicProduceSpeed is 0. For example, 4
            // such buildings at 0.05 each give +0.2.
            if (building.basicProduceSpeed == 0)
            {
                level1Num ++;
            }
        }
        AddProductionSpeedBonusFromBuildings(this,level1Num * speedBonusPerLevelOneBuilding);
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

/*
 * Spawns a random unit from unitList each production and gains 0.3 production speed per distinct
 * adjacent building type.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tarvern : Building
{
    public List<Unit> unitList;
    public List<Unit> strongUnits;
    protected override void BuildingSpecialProduce()
    {
        if(RelicManager.instance.CheckRelicActive(38))//冲锋陷阵
        {
            // This makes unitList refer to strongUnits from then on, even if the relic later
            // becomes inactive.
            unitList = strongUnits;
        }
        unitPrefab = unitList[Random.Range(0,unitList.Count)];
        SpawnUnit();
    }

    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int adjacentTypeCount = 0;
        // Checks type values 1 to 9, and neighbours of two of those types give 0.6.
        for(int i = 1;i <10;i++)
        {
            if(CalculateAdjacentBuildingsByType(i) != 0)
            {
                adjacentTypeCount ++;
            }
        }
        if(adjacentTypeCount != 0)
        {
            AddProductionSpeedBonusFromBuildings(this,0.3f*adjacentTypeCount);
        }

    }
}

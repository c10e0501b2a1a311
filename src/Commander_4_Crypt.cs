/*
 * Spawns a unit through SpawnUnit on each production. Its update and refresh hooks are empty.
 */
using UnityEngine;

public class Commander_4_Crypt : Building
{
    public Unit skeletonArcher;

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

/*
 * Building that spawns one unit through SpawnUnit with a null argument on each production; its
 * other special hooks are empty.
 */
using UnityEngine;

public class Commander_10_RaiderCamp : Building
{
    protected override void BuildingSpecialProductionSpeedBonus() { }  
    protected override void BuildingSpecialBattleCry() { }
    protected override void BuildingSpecialUpdate() { }
    protected override void BuildingSpecialProductionRefresh() { }
    protected override void BuildingSpecialProduce()
    {
        // 召出 1 个普通单位
        SpawnUnit(null);
    }

    protected override void BuildingSpecialSell() { }
}

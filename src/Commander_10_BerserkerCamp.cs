/*
 * Building that spawns units through SpawnUnit with a null argument: five on its battle cry and
 * one on each production, leaving its other hooks empty.
 */
using UnityEngine;

public class Commander_10_BerserkerCamp : Building
{
    protected override void BuildingSpecialProductionSpeedBonus() { }  
    protected override void BuildingSpecialBattleCry() {
        // 召出 5 个普通单位
        SpawnUnit(null);
        SpawnUnit(null);
        SpawnUnit(null);
        SpawnUnit(null);
        SpawnUnit(null);
    }
    protected override void BuildingSpecialUpdate() { }
    protected override void BuildingSpecialProductionRefresh() { }
    protected override void BuildingSpecialProduce() {
        // 召出 1 个普通单位
        SpawnUnit(null);
    }

    protected override void BuildingSpecialSell() { }
}

/*
 * Production building that spawns a default unit on each production. When relic 35 or mastery 35
 * is active, it spawns two extra units for each active source: halberds if a building keyed
 * BuildingName_13 shares its column, soldiers otherwise. It also gains production speed from
 * adjacent Light buildings.
 */
using System.Collections.Generic;
using UnityEngine;

public class CavalierCamp : Building
{
    public Unit soldier;
    public Unit halberd;
    public float speedBonusPerHouse = 0.3f;

    protected override void BuildingSpecialProduce()
    {
        // 创建默认单位
        SpawnUnit(null);

        // The relic and mastery checks are independent, so with both active a single production
        // spawns five units: the default plus two from each.
        if (RelicManager.instance.CheckRelicActive(35))
        {
            if (CheckWorkShop())
            {
                SpawnUnit(halberd);
                SpawnUnit(halberd);
            }
            else
            {
                SpawnUnit(soldier);
                SpawnUnit(soldier);
            }
        }

        if (MasteryManager.instance.CheckRelicActive(35))
        {
            if (CheckWorkShop())
            {
                SpawnUnit(halberd);
                SpawnUnit(halberd);
            }
            else
            {
                SpawnUnit(soldier);
                SpawnUnit(soldier);
            }
        }
    }
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int adjacentHouses = CalculateAdjacentBuildingsByType(BuildingType.Light);
        if (adjacentHouses != 0)
        {
            // Each adjacent Light building adds 0.3, so three neighbours give 0.9; with none, no
            // bonus is added.
            AddProductionSpeedBonusFromBuildings(this, 0.3f * adjacentHouses);
        }
    }

    private bool CheckWorkShop()
    {
        List<Building> Buildings = GetBuildingsInColumn();
        foreach (Building building in Buildings)
        {
            if (building.nameKey == "BuildingName_13")
            {
                return true;
            }
        }
        return false;
    }
}

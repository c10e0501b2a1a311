/*
 * Building whose battle cry adds one random shop building other than BuildingName_147 as a reward
 * card; its sacrifice spends souls in whole multiples of costSoul.
 */
using System.Collections.Generic;
using UnityEngine;

public class Commander_17_Box : Building
{
    protected override void BuildingSpecialSacrifice()
    {
        if (costSoul == 0) return;

        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
        }
    }

    protected override void BuildingSpecialBattleCry()
    {
        List<Building> originalBuildings = new List<Building>(CardShopManager.instance.buildingList);

        // 创建一个新列表，排除 nameKey 为 "BuildingName_147" 的建筑
        List<Building> availableBuildings = new List<Building>();
        // Filtering works on a copy, so the shop's own list is left untouched. The filtered list
        // must hold at least one building, since the index is drawn from 0 up to its count minus
        // 1.
        foreach (var building in originalBuildings)
        {
            if (building.nameKey != "BuildingName_147")
            {
                availableBuildings.Add(building);
            }
        }

        int buildingCount = availableBuildings.Count;
        
        // 生成随机索引
        int randomIndex = Random.Range(0, buildingCount);

        // 从新列表中选择一个随机建筑
        Building addBuilding = availableBuildings[randomIndex];
        if (addBuilding != null)
        {
            RewardCardManager.Instance.AddRewardBuilding(addBuilding, 1);
        }
    }
    protected override void BuildingSpecialSurge()
    {

    }

    protected override void BuildingSpecialSell()
    {

    }
}

/*
 * Each production offers one reward building, picked at random from the shop's buildingList among
 * those whose nameKey matches no building on the field. If every entry matches, nothing is
 * offered. The building also slows itself as more cells are opened.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Linq;

public class Commander_3_GuildHall : Building
{
    private float currentSpecialSpeedBonus;
    protected override void BuildingSpecialUpdate()
    {

    }
    protected override void BuildingSpecialProductionRefresh()
    {

    }
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        currentSpecialSpeedBonus = 0;
        int cellCount = CellManager.Instance.openedCellCount;
        // The bonus is -0.01 per opened cell, so 25 cells give -0.25. It is reset to 0 first, so
        // repeated passes do not accumulate.
        currentSpecialSpeedBonus = currentSpecialSpeedBonus - 0.01f * cellCount;
        AddProductionSpeedBonusFromBuildings(this, currentSpecialSpeedBonus);
    }
    protected override void BuildingSpecialProduce()
    {
        // CardShopManager.instance 中找到所有 buildingList，且该卡牌的建筑在场上不存在
        List<Building> availableBuildings = CardShopManager.instance.buildingList
            .Where(buildingA =>
                // 检查该建筑是否在场上（buildingManager中不存在相同的建筑）
                !BuildingManager.instance.buildingList.Any(buildingB =>
                    buildingB.nameKey == buildingA.nameKey)) // 通过名字判断是否相同
                .ToList();

        // 如果没有符合条件的建筑，直接返回
        if (availableBuildings.Count <= 0)
        {
            return;
        }

        // 随机选择一个建筑
        Building addBuilding = availableBuildings[Random.Range(0, availableBuildings.Count)];

        // 将建筑添加到奖励中
        RewardCardManager.Instance.AddRewardBuilding(addBuilding, 1);
    }

}

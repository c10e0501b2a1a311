/*
 * Building whose surge grants souls for each distinct building name in its line, and whose
 * sacrifice spends souls in whole multiples of costSoul.
 */
using System.Collections.Generic;
using UnityEngine;

public class Commander_17_Booth : Building
{
    public int soulPerDifferentBuilding;
    protected override void BuildingSpecialSacrifice()
    {
        if (costSoul == 0) return;

        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
        }
    }

    protected override void BuildingSpecialSurge()
    {
        int differentNamesCount = 0; // 用于存储不同名称的数量

        // 遍历邻接集合
        List<Building> buildingsInLine = GetBuildingsInLine();

        // 确保buildingsInLine不为null
        if (buildingsInLine == null || buildingsInLine.Count == 0)
        {
            Debug.Log("建筑列表为空");
            return;
        }

        // The booth itself is not removed from the line, so its own name is counted too; null
        // buildings and empty keys are ignored.
        HashSet<string> differentNames = new HashSet<string>(); // 使用HashSet去重

        // 遍历所有建筑并收集nameKey
        foreach (Building building in buildingsInLine)
        {
            if (building != null && !string.IsNullOrEmpty(building.nameKey))
            {
                differentNames.Add(building.nameKey); // 添加到HashSet中，确保不重复
            }
        }

        // 不同名称的数量
        differentNamesCount = differentNames.Count;

        // 打印不同名称的数量，调试用
        Debug.Log($"列表中共有 {differentNamesCount} 种不同的建筑名称");

        // Example: a line holding the booth and two buildings that share one key counts 2 names,
        // giving 2 times soulPerDifferentBuilding.
        AddSoul(differentNamesCount * soulPerDifferentBuilding,true);
    }

    protected override void BuildingSpecialSell()
    {

    }
}

/*
 * Sacrifice converts souls into a unit, and surge siphons every other building in the same line.
 */
using System.Collections.Generic;
using UnityEngine;

public class LivingBombCamp : Building
{
    public int addSoulSameBuilding;

    protected override void BuildingSpecialSacrifice() // 灌魂兵
    {
        SacrificeSoulToUnit();
    }

    protected override void BuildingSpecialSurge() // 聚集
    {
        List<Building> buildingsInLine = GetBuildingsInLine();
        // Removing itself first keeps it from siphoning itself; the loop skips null entries.
        buildingsInLine.Remove(this);
        if (buildingsInLine.Count == 0)
        {
            return;
        }
        else
        {
            foreach (Building building in buildingsInLine)
            {
                // 确保不会对已经删除或不存在的建筑调用
                if (building != null)
                {
                    Siphon(building);
                }
            }
        }
    }
}

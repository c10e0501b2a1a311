/*
 * Sacrifice converts souls into a unit, and surge siphons every other building in its line. Battle
 * cry does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToadCamp : Building
{
    protected override void BuildingSpecialSacrifice() // 灌魂出灌魂兵
    {
        SacrificeSoulToUnit();
    }

    protected override void BuildingSpecialBattleCry()
    {

    }

    protected override void BuildingSpecialSurge() // 聚集
    {
        List<Building> buildingsInLine = GetBuildingsInLine();
        // Removing itself keeps the loop from siphoning this building; null entries are skipped.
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

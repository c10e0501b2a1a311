/*
 * Sacrifice turns souls into a unit through the base helper, and surge siphons from the building
 * on its left.
 */
using UnityEngine;

public class ImpCamp : Building
{
    protected override void BuildingSpecialSacrifice() // 灌魂出灌魂兵
    {
        SacrificeSoulToUnit();
    }

    protected override void BuildingSpecialSurge() // 聚集左侧
    {
        Building b = GetLeftBuilding();
        Siphon(b);
    }
}

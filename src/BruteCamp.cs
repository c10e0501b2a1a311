/*
 * Sacrifices soul to its unit, and on surge siphons from each other non-null building in its line.
 */
using System.Collections.Generic;
using UnityEngine;

public class BruteCamp : Building
{
    public int killCount;
    public int addSoul;

    protected override void BuildingSpecialSacrifice()
    {
        SacrificeSoulToUnit();
    }

    protected override void BuildingSpecialSurge()
    {
        List<Building> lineBuildings = GetBuildingsInLine();
        // Removing itself first keeps it from siphoning itself. If no other building remains, it
        // returns early.
        lineBuildings.Remove(this);
        if (lineBuildings.Count == 0)
        {
            return;
        }

        foreach (Building building in lineBuildings)
        {
            if (building != null)
            {
                Siphon(building);
            }
        }
    }
}

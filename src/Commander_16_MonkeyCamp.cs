/*
 * Building whose sacrifice is handed to SacrificeSoulToUnit when costSoul is nonzero, and whose
 * surge siphons every other building in its line, skipping itself and null entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class Commander_16_MonkeyCamp : Building
{
    protected override void BuildingSpecialSacrifice()
    {
        if (costSoul == 0) return;
        SacrificeSoulToUnit();
    }
    protected override void BuildingSpecialSurge()
    {
        List<Building> buildingsInLine = GetBuildingsInLine();
        buildingsInLine.Remove(this);
        if (buildingsInLine.Count == 0) return;

        foreach (Building building in buildingsInLine)
        {
            if (building != null) Siphon(building);
        }
    }

    protected override void BuildingSpecialSell()
    {

    }
}

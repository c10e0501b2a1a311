/*
 * Building whose sacrifice creates a unit of a randomly chosen type, and whose surge siphons every
 * other building in its line.
 */
using System.Collections.Generic;
using UnityEngine;

public class Commander_15_Gate : Building
{
    public List<Unit> unitList;
    protected override void BuildingSpecialSacrifice()
    {
        // The integer form of Random.Range excludes its upper bound, so the index lies between 0
        // and Count minus 1; unitList must not be empty.
        unitPrefab = unitList[Random.Range(0, unitList.Count)];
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
}

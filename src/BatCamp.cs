/*
 * Sacrifices soul to its unit, and on surge siphons from the building to its left through the
 * shared Building helpers.
 */
using UnityEngine;

public class BatCamp : Building
{
    protected override void BuildingSpecialSacrifice()
    {
        SacrificeSoulToUnit();
    }

    protected override void BuildingSpecialSurge()
    {
        Building leftBuilding = GetLeftBuilding();
        Siphon(leftBuilding);
    }

}

/*
 * Building whose sacrifice is handed to SacrificeSoulToUnit and whose surge siphons the building
 * to its left.
 */
using UnityEngine;

public class Commander_17_Circus : Building
{
    protected override void BuildingSpecialSacrifice()
    {
        SacrificeSoulToUnit();
    }

    protected override void BuildingSpecialSurge()
    {
        Building building = GetLeftBuilding();
        Siphon(building);
    }

    protected override void BuildingSpecialSell()
    {

    }
}

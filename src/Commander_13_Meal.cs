/*
 * Building whose sacrifice converts whole multiples of costSoul into attack for units keyed
 * UnitName_62, and whose surge siphons the building to its left.
 */
using UnityEngine;

public class Commander_13_Meal : Building
{
    protected override void BuildingSpecialSacrifice()
    {
        if (costSoul == 0) return;

        int add = 0;
        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
            add++;
        }
        // The bonus goes both to the commander manager's stored total and to every such unit
        // already in the army; with 10 souls and cost 4, add is 2 and 2 souls remain.
        CommanderManager.instance.dogAdditionalAtk += add;
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            if (unit.nameKey == "UnitName_62")
            {
                unit.currentAtk += add;
            }
        }
    }
    protected override void BuildingSpecialSurge()
    {
        Building building = GetLeftBuilding();
        Siphon(building);
    }
}

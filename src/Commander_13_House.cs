/*
 * Building that, when sold, restores every army unit keyed UnitName_62 by healing it by its maxHP.
 */
using UnityEngine;

public class Commander_13_House : Building
{
    protected override void BuildingSpecialSell()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            if (unit.nameKey == "UnitName_62")
            {
                unit.RecoverHP(unit.maxHP, true, true);
            }
        }
    }
}

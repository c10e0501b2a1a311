/*
 * Building whose sacrifice, once any costSoul is paid, switches on health stealing for every army
 * unit keyed UnitName_62 and in the commander manager; extra payments only set the same flags
 * again.
 */
using UnityEngine;

public class Commander_13_Snack : Building
{
    protected override void BuildingSpecialSacrifice()
    {
        if (costSoul == 0) return;

        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
            foreach (Unit unit in UnitManager.instance.armyUnitList)
            {
                if (unit.nameKey == "UnitName_62")
                {
                    unit.GetComponent<Commander_13_Dog>().addStealHeath = true;
                }
            }
            CommanderManager.instance.dogStealHealth = true;
        }
    }
    protected override void BuildingSpecialSurge()
    {
    }
}

/*
 * Building whose sacrifice, once any costSoul is paid, turns on the area flag for every army unit
 * keyed UnitName_62 and in the commander manager.
 */
using UnityEngine;

public class Commander_13_Ball : Building
{
    protected override void BuildingSpecialSacrifice()
    {
        if (costSoul == 0) return;

        // Repeated payments set the same flags again, so paying several times has the same effect
        // as paying once; the leftover souls end below costSoul.
        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
            foreach (Unit unit in UnitManager.instance.armyUnitList)
            {
                if (unit.nameKey == "UnitName_62")
                {
                    unit.GetComponent<Commander_13_Dog>().area = true;
                }
            }
            CommanderManager.instance.dogArea = true;
        }
    }
    protected override void BuildingSpecialSurge()
    {

    }
}

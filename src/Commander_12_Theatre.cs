/*
 * Building whose sacrifice tempts the front enemy once per costSoul paid, and whose surge siphons
 * every other building in its line.
 */
using System.Collections.Generic;
using UnityEngine;
public class Commander_12_Theatre : Building
{
    protected override void BuildingSpecialSacrifice()
    {
        if (costSoul == 0) return;

        // Every payment targets index 0 of the enemy list at that moment; with no enemies the
        // souls are still spent.
        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
            // 诱惑第一个敌人
            if (UnitManager.instance.enemyUnitList.Count >= 1)
            {
                UnitManager.instance.TemptUnit(UnitManager.instance.enemyUnitList[0]);
            }
        }
    }
    protected override void BuildingSpecialSurge()
    {
        List<Building> buildingsInLine = GetBuildingsInLine();
        // The theatre removes itself first so it never siphons itself; null entries are skipped.
        buildingsInLine.Remove(this);
        if (buildingsInLine.Count == 0) return;

        foreach (Building building in buildingsInLine)
        {
            if(building !=null)Siphon(building);
        }
    }
}

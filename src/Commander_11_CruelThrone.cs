/*
 * Throne building whose surge deals damage to every enemy unit and whose sacrifice hook is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class Commander_11_CruelThrone : Building
{
    public int damage;
    protected override void BuildingSpecialSacrifice()
    {

    }
    protected override void BuildingSpecialSurge()
    {
        // The loop runs over a copy of the enemy list so changes to that list during the loop
        // don't disturb it; null entries are skipped.
        foreach (Unit unit in new List<Unit>(UnitManager.instance.enemyUnitList))
        {
            if (unit == null) continue;
            unit.TakeDamage(damage, true, true, false);
        }
    }
}

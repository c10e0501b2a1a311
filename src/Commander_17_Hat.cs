/*
 * Building whose surge turns up to five enemy units not keyed UnitName_66 into new enemies spawned
 * from unitPrefab at the same spots.
 */
using System.Collections.Generic;
using UnityEngine;

public class Commander_17_Hat : Building
{
    public GameObject effect;
    protected override void BuildingSpecialSacrifice()
    {
        if (costSoul == 0) return;

        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
        }
    }

    protected override void BuildingSpecialSurge()
    {
        int summonCount = 0;
        // The loop runs over a copy because the enemy list can change as units are spawned and
        // destroyed; once five are converted, the rest are skipped.
        foreach (Unit unit in new List<Unit>(UnitManager.instance.enemyUnitList))
        {
            if (unit.nameKey != "UnitName_66"&& summonCount<5)
            {
                Instantiate(effect,unit.transform.position, Quaternion.identity);
                // Each conversion plays the effect, spawns the replacement, calls Die and then
                // destroys the old object.
                UnitManager.instance.SpawnEnemyUnit(unitPrefab, unit.transform.position);
                unit.Die();
                Destroy(unit.gameObject);
                summonCount++;
            }
        }
    }

    protected override void BuildingSpecialSell()
    {

    }
}

/*
 * On surge it picks one unit at random from copies of the army and enemy lists combined and spawns
 * the wave prefab at that unit's position. Sacrifice drains soul in whole multiples of the cost.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class Commander_18_Rune : Building
{
    public GameObject wave;

    protected override void BuildingSpecialSacrifice()
    {
        if (this.costSoul != 0)
        {
            while (this.currentSoul >= this.costSoul)
            {
                this.currentSoul -= this.costSoul;
            }
        }
    }

    protected override void BuildingSpecialSurge()
    {
        List<Unit> armyUnits = new List<Unit>(UnitManager.instance.armyUnitList);
        List<Unit> enemyUnits = new List<Unit>(UnitManager.instance.enemyUnitList);
        List<Unit> combinedList = armyUnits.Concat(enemyUnits).ToList();

        // An empty combined list returns early because no index would be valid.
        if (combinedList.Count <= 0) return;

        // Integer Random.Range excludes the upper bound. Army units come first, so with 3 army and
        // 2 enemy units, indices 3 and 4 select enemies.
        int randomIndex = Random.Range(0, combinedList.Count);
        Unit selectedUnit = combinedList[randomIndex];

        Instantiate(wave, selectedUnit.transform.position, Quaternion.identity);
    }

    protected override void BuildingSpecialSell()
    {
    }
}

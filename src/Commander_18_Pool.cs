/*
 * On surge it clears the anti-armour flag on up to five enemy units that have it, chosen at random
 * when more than five qualify. Sacrifice cuts soul to its remainder below the cost, and selling
 * does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Commander_18_Pool : Building
{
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
        List<Unit> enemyUnits = UnitManager.instance.enemyUnitList;
        // Returns early when there are no enemy units or none carry the flag.
        if (enemyUnits.Count == 0) return;

        List<Unit> antiArmourUnits = new List<Unit>();
        foreach (var unit in enemyUnits)
        {
            // Null entries in the enemy list are skipped.
            if (unit != null && unit.antiArmour)
            {
                antiArmourUnits.Add(unit);
            }
        }
        if (antiArmourUnits.Count == 0) return;

        List<Unit> selectedUnits = new List<Unit>();
        if (antiArmourUnits.Count <= 5)
        {
            // With five or fewer candidates the candidate list is used as is, so every anti-armour
            // enemy loses the flag.
            selectedUnits = antiArmourUnits;
        }
        else
        {
            HashSet<int> usedIndices = new HashSet<int>();
            // Random indices are drawn until five distinct ones are found. The set rejects
            // repeats, and the second bound also ends the loop once every index has been used.
            while (selectedUnits.Count < 5 && usedIndices.Count < antiArmourUnits.Count)
            {
                int randomIndex = Random.Range(0, antiArmourUnits.Count);
                if (!usedIndices.Contains(randomIndex))
                {
                    usedIndices.Add(randomIndex);
                    selectedUnits.Add(antiArmourUnits[randomIndex]);
                }
            }
        }

        foreach (var unit in selectedUnits)
        {
            unit.antiArmour = false;
        }
    }

    protected override void BuildingSpecialSell()
    {
    }
}

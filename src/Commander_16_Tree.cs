/*
 * Building whose surge picks up to two damaged army units, heals them to full and moves them to
 * the portal position; its sacrifice spends souls in whole multiples of costSoul.
 */
using System.Collections.Generic;
using UnityEngine;

public class Commander_16_Tree : Building
{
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
        List<Unit> units = UnitManager.instance.armyUnitList;
        if (units.Count == 0) return;
        List<Unit> damagedUnits = new List<Unit>();
        // Only non-null units below maxHP qualify; if none do, nothing is healed.
        foreach (Unit unit in units)
        {
            if (unit != null && unit.currentHP < unit.maxHP)
            {
                damagedUnits.Add(unit);
            }
        }
        if (damagedUnits.Count == 0) return;
        List<Unit> selectedUnits = new List<Unit>();
        // Two or fewer damaged units are all taken. Otherwise indices are drawn at random and
        // repeats are rejected through usedIndices, so two distinct units are chosen. Example:
        // with 5 damaged units, draws of 3, 3 and 1 select indices 3 and 1.
        if (damagedUnits.Count <= 2)
        {
            selectedUnits = damagedUnits;
        }
        else
        {
            List<int> usedIndices = new List<int>();
            while(selectedUnits.Count < 2 && usedIndices.Count < damagedUnits.Count)
            {
                int randomIndex = Random.Range(0, damagedUnits.Count);
                if (!usedIndices.Contains(randomIndex))
                {
                    usedIndices.Add(randomIndex);
                    selectedUnits.Add(damagedUnits[randomIndex]);
                }
            }
        }
        foreach (Unit selectedUnit in selectedUnits)
        {
            selectedUnit.currentHP = selectedUnit.maxHP;
            selectedUnit.UpdateHealthBar();
            // The unit moves to portalManager.portalPosition after the heal, so each selected unit
            // ends at full HP at the portal.
            selectedUnit.gameObject.transform.position = portalManager.portalPosition.position;
        }
    }

    protected override void BuildingSpecialSell()
    {

    }
}

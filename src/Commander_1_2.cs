/*
 * Each production either spawns a unit, when a non-building enemy unit overlaps a 30 by 30 box
 * centred at x 5.6 at this building's height, or otherwise adds basicGoldProduction plus
 * additionalGold as gold.
 */
using UnityEngine;
using System.Collections.Generic;

public class Commander_1_2 : Building
{
    private int additionalGold;
    public int basicGoldProduction;

    protected override void BuildingSpecialProduce()
    {
        if (FindHorizontalTarget_LeftHalf())
        {
            SpawnUnit(null);
        }
        else
        {
            GoldManager.Instance.AddGold(basicGoldProduction + additionalGold, false);
            ProduceNumberController.instance.SpawnProduceGoldNumber(basicGoldProduction + additionalGold, this.transform.position);
        }
    }

    private bool FindHorizontalTarget_LeftHalf()
    {
        Vector2 boxSize = new Vector2(30f, 30f);
        // The box centre has a fixed x and takes only its y from this building, so the area
        // checked depends on the building's row and not on its column.
        Collider2D[] colliders = Physics2D.OverlapBoxAll(new Vector3(5.6f, this.transform.position.y, 0), boxSize, 0f);

        List<Unit> allUnits = new List<Unit>();
        foreach (Collider2D collider in colliders)
        {
            Unit unitCheck = collider.GetComponent<Unit>();
            // Only enemy-faction units that are not buildings are collected. The list only decides
            // whether the result is true or false.
            if (unitCheck != null && !unitCheck.isBuilding && unitCheck.faction == Faction.Enemy)
            {
                allUnits.Add(unitCheck);
            }
        }

        if (allUnits.Count == 0)
        {
            return false;
        }

        return true;
    }
}

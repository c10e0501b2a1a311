/*
 * Uses its own Unit as a growing body. Each production raises that unit's max and current HP, and
 * selling summons an ent that carries the unit's remaining HP.
 */
using UnityEngine;

public class Commander_5_Seed : Building
{ 
    public int produceHP;
    protected override void BuildingSpecialBattleCry()
    {
    }

    protected override void BuildingSpecialUpdate()
    {
    }

    protected override void BuildingSpecialProductionRefresh()
    {
    }

    protected override void BuildingSpecialProduce()
    {
        Unit unit = GetComponent<Unit>();
        // A unit with zero or less HP gains nothing. With relic 4 active the gain is five times
        // produceHP, so 10 becomes 10 + 40 = 50.
        if (unit != null && unit.currentHP > 0)
        {
            unit.maxHP += produceHP;
            unit.currentHP += produceHP;
            if (relicManager.CheckRelicActive(4))
            {
                unit.maxHP += produceHP * 4;
                unit.currentHP += produceHP * 4;
            }
        }
    }

    protected override void BuildingSpecialSell()
    {
       
        // Places the ent 0.4 to 0.5 units to the right of the building, with up to 0.3 units of
        // random vertical offset.
        Vector3 spawnPosition = transform.position + Vector3.right * Random.Range(0.4f, 0.5f) + Vector3.up * Random.Range(-0.3f, 0.3f);
        UnitManager.instance.Commander5_SummonEnt(spawnPosition,GetComponent<Unit>().currentHP);
    }
}

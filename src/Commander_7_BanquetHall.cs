/*
 * Each production shuffles a copy of the army and empowers up to addCount melee units. A melee
 * unit that does not steal health and lacks addStealHeath only receives that flag. Otherwise, when
 * the current commander's id is 7, its attack doubles, capped at 1000. Each empowered unit spawns
 * the effect prefab and counts toward addCount.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Commander_7_BanquetHall : Building
{
    public int addCount;
    public GameObject effect;
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        
    }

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
        // Ordering by a random key shuffles the copy, so a different set of units can be chosen
        // each time.
        List<Unit> orderedArmyUnits = new List<Unit>(UnitManager.instance.armyUnitList).OrderBy(x => Random.Range(0, int.MaxValue)).ToList();
        int finishNum = 0;
        foreach (var unit in orderedArmyUnits)
        {
            // Checked before each unit, so at most addCount units are handled. With addCount 0
            // nothing changes.
            if(finishNum >= addCount)
                return;
            if (unit != null)
            {
                // Ranged and null units are skipped and do not count toward addCount.
                if (unit.melee)
                {
                    if (unit.stealHealth)
                    {
                        if (CommanderManager.instance.currentCommander.id == 7)
                        {
                            // For example, an attack of 600 doubles to 1200 and is then capped at
                            // 1000.
                            unit.currentAtk += unit.currentAtk;
                            if (unit.currentAtk > 1000)
                            {
                                unit.currentAtk = 1000;
                            }
                        }
                    }
                    else
                    {
                        if (unit.addStealHeath == false)
                        {
                            unit.addStealHeath = true;
                        }
                        else
                        {
                            if (CommanderManager.instance.currentCommander.id == 7)
                            {
                                unit.currentAtk += unit.currentAtk;
                                if (unit.currentAtk > 1000)
                                {
                                    unit.currentAtk = 1000;
                                }
                            }
                        }
                    }

                    Instantiate(effect, unit.transform.position, Quaternion.identity);
                    finishNum += 1;
                }
            }
        }
    }
}

/*
 * On purchase it empowers each melee army unit. The unit first gains addStealHeath; later passes,
 * under commander id 7, double its attack up to 1000. When its own unit's HP reaches zero, or when
 * it is sold, it kills killAmount random army units.
 */
using UnityEngine;

public class Commander_7_BloodSpring : Building
{
    public GameObject effect;
    public int killAmount;
    [HideInInspector]
    public Unit unitScript;
    private bool dieEffectDone;
    protected override void BuildingSpecialAwake()
    {
        // Cached so that BuildingSpecialDisableUpdate can check this building's HP.
        unitScript = GetComponent<Unit>();
    }

    protected override void BuildingSpecialProductionSpeedBonus()
    {
        
    }

    protected override void BuildingSpecialBattleCry()
    {
        // There is no shuffle or cap: each melee unit in the list is handled, and each one gets
        // the effect even when its stats do not change.
        foreach (var unit in UnitManager.instance.armyUnitList)
        {
            if (unit != null)
            {
                if (unit.melee)
                {
                    Instantiate(effect, unit.transform.position, Quaternion.identity);
                    
                    // A unit that already steals health only gains attack, and only under
                    // commander 7. For example, 700 doubles to 1400 and is capped at 1000.
                    if (unit.stealHealth)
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
                    else
                    {
                        // The first pass only grants the flag. A unit that already has it is
                        // treated like a health stealer.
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
                }
            }
        }
    }

    protected override void BuildingSpecialUpdate()
    {
        
    }

    protected override void BuildingSpecialProductionRefresh()
    {
        
    }

    protected override void BuildingSpecialProduce()
    {
       
    }

    protected override void BuildingSpecialDisableUpdate()
    {
        // dieEffectDone latches after the first trigger, so later calls after death kill no more
        // units.
        if (unitScript.currentHP <= 0 && dieEffectDone == false)
        {
            UnitManager.instance.KillRandomArmy(killAmount);
            dieEffectDone = true;
        }
    }

    protected override void BuildingSpecialSell()
    {
        // Selling applies the same penalty without checking HP or the latch.
        UnitManager.instance.KillRandomArmy(killAmount);
    }
}

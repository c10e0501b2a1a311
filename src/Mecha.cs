/*
 * Melee unit on SoldierAI with two army-only execute effects. A periodic quake (relic 109) hits
 * nearby ground enemies. An attack effect (relic 108) kills a unit target outright when its HP is
 * below the Mecha's. quakeTimer counts up each frame and restarts every quakeTime seconds.
 */
using UnityEngine;

public class Mecha : Unit
{
    public float quakeTime = 10f;
    private float quakeTimer = 0f;

    protected override void UnitSpecialStart()
    {
        if (faction == Faction.Army)
        {
            int level = 0;
            if (relicManager.CheckRelicActive(109))
            {
                level = level + 1;
            }
            if (masteryManager.CheckRelicActive(109))
            {
                level = level + 1;
            }
            // Only with both sources does the interval shorten to 5 seconds; one source leaves
            // quakeTime unchanged.
            if (level == 2)
            {
                quakeTime = 5;
            }
        }
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
        quakeTimer = quakeTimer + Time.deltaTime;
        // The timer resets each time it passes quakeTime, even when relic 109 is inactive or the
        // faction isn't Army; in those cases the quake simply doesn't fire.
        if (quakeTimer > quakeTime)
        {
            quakeTimer = 0;
            if (faction == Faction.Army)
            {
                if (relicManager.CheckRelicActive(109) || masteryManager.CheckRelicActive(109))
                {
                    // The area is a 2×2 unrotated box centred on the Mecha. Only non-flying,
                    // non-building, living Enemy-faction units inside it are hit.
                    Collider2D[] colliders = Physics2D.OverlapBoxAll(transform.position, new Vector2(2, 2), 0);
                    foreach (var collider in colliders)
                    {

                        Unit unit = collider.GetComponent<Unit>();
                        if (unit != null)
                        {
                            if (unit.fly == true || unit.isBuilding == true || unit.currentHP <= 0 || unit.faction != Faction.Enemy)
                            {
                                continue;
                            }
                            // Targets with less HP than the Mecha take their full current HP as
                            // damage, and others take currentAtk. With Mecha HP 50, an enemy at 30
                            // HP takes 30, while one at 80 HP takes currentAtk.
                            if (unit.currentHP < currentHP)
                            {
                                unit.TakeDamage(unit.currentHP, true, true);
                            }
                            else
                            {
                                unit.TakeDamage(currentAtk, true, true);
                            }
                        }
                    }
                }
            }

        }
    }

    protected override void UnitSpecialAttackEffect()
    {
        if (faction == Faction.Army)
        {
            if (relicManager.CheckRelicActive(108) || masteryManager.CheckRelicActive(108))
            {
                if (target != null)
                {
                    if (target.gameObject.GetComponent<Building>() != null)
                    {
                        return;
                    }
                    Unit _unit = target.GetComponent<Unit>();
                    if (_unit != null)
                    {
                        if (_unit.currentHP <= 0 || _unit.currentHP >= currentHP)
                        {
                            return;
                        }
                        _unit.TakeDamage(_unit.currentHP, true, true);
                    }
                }
            }
        }
    }
}

/*
 * Melee unit on SoldierAI with three army relic effects driven by per-frame timers. Once a second
 * it recalculates attackCooldown from a count of worker units (relic 86) and grows its attack
 * (relic 87). Relic 88 lets it cancel a death at most once every 10 seconds.
 */
using System;
using UnityEngine;

public class Worker : Unit
{
    private float cooldownCheckTimer = 0;
    private float atkGrowthTimer = 0;
    /// <summary>
    /// Starts at 10 so the first death save is available immediately.
    /// </summary>
    private float deathSaveTimer = 10f;

    private int workerCount;

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
        cooldownCheckTimer = cooldownCheckTimer + Time.deltaTime;
        atkGrowthTimer = atkGrowthTimer + Time.deltaTime;
        deathSaveTimer = deathSaveTimer + Time.deltaTime;

        if (faction != Faction.Army)
        {
            return;
        }

        // This runs every second for army Workers whether or not relic 86 is active. With no
        // source active, attackCooldown is rewritten to 2 seconds.
        if (cooldownCheckTimer >= 1f)
        {
            // Each relic 86 source counts the army units with nameKey UnitName_28 again, so with
            // both sources every worker is counted twice.
            workerCount = 0;
            if (relicManager.CheckRelicActive(86))
            {
                CheckWorkers();
            }
            if (masteryManager.CheckRelicActive(86))
            {
                CheckWorkers();
            }
            float baseCooldown = 2f; // 基础CD
            // Count is doubled when both relic and mastery are active. Example: 5 counted workers
            // gives speedFactor = 2, cooldown 1 second; speedFactor is capped at 3, so cooldown never
            // drops below 2/3.
            float speedFactor = 1f + Math.Min(workerCount * 0.2f, 2f);
            attackCooldown = baseCooldown / speedFactor;
            cooldownCheckTimer = 0;
        }

        if (atkGrowthTimer >= 1f)
        {
            // Each source adds 1 attack per second, with no upper limit.
            if (relicManager.CheckRelicActive(87))
            {
                currentAtk = currentAtk + 1;
            }
            if (masteryManager.CheckRelicActive(87))
            {
                currentAtk = currentAtk + 1;
            }
            atkGrowthTimer = 0;
        }
    }

    private void CheckWorkers()
    {
        foreach (Unit _unit in unitManager.armyUnitList)
        {
            if (_unit == null)
            {
                continue;
            }
            if (_unit.nameKey == "UnitName_28")
            {
                workerCount++;
            }
        }
    }

    protected override bool UnitSpecialDie()
    {
        if (faction != Faction.Army)
        {
            return true;
        }

        // When relic 88 is active and the timer allows it, this path restores full HP, restarts
        // the 10-second timer and returns false. Every other path returns true.
        if (deathSaveTimer >= 10f)
        {
            if (relicManager.CheckRelicActive(88) || masteryManager.CheckRelicActive(88))
            {
                currentHP = maxHP;
                UpdateHealthBar();
                deathSaveTimer = 0f;
                return false;
            }
        }
        return true;
    }
}

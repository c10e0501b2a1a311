using System;
using UnityEngine;

/// <summary>
/// Melee unit that attacks faster with more workers, gains attack each second, and can survive
/// death once per 10 seconds.
/// </summary>
public class Worker : Unit
{
    private float checkTimer_1 = 0;
    private float checkTimer_2 = 0;
    /// <summary>
    /// Starts at 10 so the first death can already be prevented.
    /// </summary>
    private float checkTimer_3 = 10f;

    private int workerCount;

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
        checkTimer_1 = checkTimer_1 + Time.deltaTime;
        checkTimer_2 = checkTimer_2 + Time.deltaTime;
        checkTimer_3 = checkTimer_3 + Time.deltaTime;

        if (faction != Faction.Army)
        {
            return;
        }

        if (checkTimer_1 >= 1f)
        {
            workerCount = 0;
            if (relicManager.CheckRelicActive(86))
            {
                CheckWorkers();
            }
            if (masteryManager.CheckRelicActive(86))
            {
                CheckWorkers();
            }
            float B = 2f; // 基础CD
            // Count is doubled when both relic and mastery are active. Example: 5 counted workers
            // gives C = 2, cooldown 1 second; C is capped at 3, so cooldown never drops below 2/3.
            float C = 1f + Math.Min(workerCount * 0.2f, 2f);
            attackCooldown = B / C;
            checkTimer_1 = 0;
        }

        if (checkTimer_2 >= 1f)
        {
            if (relicManager.CheckRelicActive(87))
            {
                // Attack grows by 1 per second per active source with no upper bound.
                currentAtk = currentAtk + 1;
            }
            if (masteryManager.CheckRelicActive(87))
            {
                currentAtk = currentAtk + 1;
            }
            checkTimer_2 = 0;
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

        // Returning false cancels the death and restores full HP; the timer then blocks another
        // save for 10 seconds.
        if (checkTimer_3 >= 10f)
        {
            if (relicManager.CheckRelicActive(88) || masteryManager.CheckRelicActive(88))
            {
                currentHP = maxHP;
                UpdateHealthBar();
                checkTimer_3 = 0f;
                return false;
            }
        }
        return true;
    }
}

/*
 * Toad unit whose relic-driven perks apply only in the Army faction. For each of ids 74, 75 and
 * 76, the relic and mastery managers are checked separately, so having both doubles the effect. Id
 * 75 trades armour for extra HP at start, 74 heals over time, and 76 adds a chance to finish the
 * target outright.
 */
using UnityEngine;

public class Toad : Unit
{
    private float healTimer;

    protected override void UnitSpecialStart() {
        healTimer = 0f;
        
        if (faction == Faction.Army)
        {
            if (relicManager.CheckRelicActive(75))
            {
                armour = 0;
                // With both sources active, maxHP and currentHP each gain basicHP twice.
                maxHP = maxHP + basicHP;
                currentHP = currentHP + basicHP;
            }
            if (masteryManager.CheckRelicActive(75))
            {
                armour = 0;
                maxHP = maxHP + basicHP;
                currentHP = currentHP + basicHP;
            }
        }
    }
    
    protected override void UnitSpecialUpdate() {
        SoldierAI();
        // Accumulates frame time and acts once it passes one second, then resets to zero, so any
        // time beyond the second is dropped.
        healTimer = healTimer + Time.deltaTime;
        if(healTimer > 1f)
        {
            healTimer = 0f;
            if (faction == Faction.Army)
            {
                if (relicManager.CheckRelicActive(74))
                {
                    // Each active source heals 10% of maxHP per tick, or 20% with both.
                    RecoverHP(maxHP * 0.1f, false, true);
                }
                if (masteryManager.CheckRelicActive(74))
                {
                    RecoverHP(maxHP * 0.1f, false, true);
                }
            }
        }
       
    }
    protected override void UnitSpecialAttackEffect()
    {
        if (faction == Faction.Army)
        {
            int relicNum = 0;
            if (relicManager.CheckRelicActive(76))
            {
                relicNum++;
            }
            if (masteryManager.CheckRelicActive(76))
            {
                relicNum++;
            }
            if (relicNum <= 0)
            {
                return;
            }
            // Buildings are skipped; only a living Unit target qualifies.
            if (target != null && target.gameObject.GetComponent<Building>() == null)
            {
                Unit targetUnit = target.GetComponent<Unit>();
                if (targetUnit != null && targetUnit.currentHP > 0)
                {
                    // Range(0,100) gives 0 to 99, so one source succeeds on 31 of 100 draws and
                    // two sources on 61.
                    if (Random.Range(0, 100) <= 30 * relicNum)
                    {
                        // The hit deals exactly the target's current HP, and the toad heals that
                        // amount plus its own attack.
                        float damage = targetUnit.currentHP;
                        targetUnit.TakeDamage(damage, true, true, false);
                        RecoverHP(damage + currentAtk, true, true);
                    }

                }
            }
        }
    }
}

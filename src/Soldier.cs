/*
 * Soldier unit that fills in the Unit base class hooks: start adjusts stats, each update runs
 * SoldierAI, and the damage hook hits the current target. Only Army-faction soldiers get the relic
 * bonuses, and RelicManager and MasteryManager are checked separately, so one id active in both
 * stacks twice.
 */
using UnityEngine;
using System.Diagnostics;
using TMPro;
using DG.Tweening;
using Debug = UnityEngine.Debug;
public class Soldier : Unit
{
   protected override void UnitSpecialStart()
    {
        if (faction == Faction.Army)
        {
            // The cooldown is saved first so each source adds the base value, not an already
            // raised one: 1.0 becomes 2.0 with one source, 3.0 with both.
            var tmpCooldown = attackCooldown;
            if (RelicManager.instance.CheckRelicActive(18))
            {
                maxHP += Mathf.RoundToInt(basicHP * 2);
                currentHP += Mathf.RoundToInt(basicHP * 2);
                attackCooldown += tmpCooldown;
            }

            if (MasteryManager.instance.CheckRelicActive(18))
            {
                maxHP += Mathf.RoundToInt(basicHP * 2);
                currentHP += Mathf.RoundToInt(basicHP * 2);
                attackCooldown += tmpCooldown;
            }
        }

    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }

    protected override bool UnitSpecialDealDamage()
    {
        if (target != null  && target.GetComponent<Unit>()!=null && target.GetComponent<Unit>().currentHP > 0)
        {
            if (CheckTargetInRangeBeforeDealDamage() == false) return false;

            var enemy = target.GetComponent<Unit>();
            float tmpCurrentAtk = currentAtk;

            // The bonus applies only against non-building enemies whose maxHP is at least this
            // soldier's.
            if (enemy.maxHP >= maxHP && faction == Faction.Army && enemy.GetComponent<Building>()==null)
            {
                if (RelicManager.instance.CheckRelicActive(51))
                {
                    // Each source adds five times the attack: 10 becomes 60, or 110 with both.
                    tmpCurrentAtk += currentAtk * 5;
                }
                if (MasteryManager.instance.CheckRelicActive(51))
                {
                    tmpCurrentAtk += currentAtk * 5;
                }
            }

            var tmpDamage = CalculateDamageByTargetArmour(enemy, tmpCurrentAtk);

            
            enemy.TakeDamage(tmpDamage, true, true, false);
            // A kill adds 40 to max and current HP per active source.
            if (enemy.currentHP<=0 && faction == Faction.Army)
            {
                if (RelicManager.instance.CheckRelicActive(50))
                {
                    maxHP+=40;
                    currentHP+=40;
                }

                if (MasteryManager.instance.CheckRelicActive(50))
                {
                    maxHP += 40;
                    currentHP += 40;
                }
            }

            if (stealHealth)
            {
                RecoverHP(tmpDamage, weakBoost: true, statsBoost: true);
            }
        }

        // Returns false on every path, including after a hit.
        return false;
    }
}

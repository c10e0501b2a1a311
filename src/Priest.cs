/*
 * Support unit that heals instead of fighting. It picks the nearest damaged non-enemy unit and
 * walks into range. Heal then starts an animation and schedules DealHeal after attackWindupTime,
 * which restores HP equal to currentAtk. The target field holds the heal target throughout, and
 * AttackTimer gates each heal the same way it gates attacks.
 */
using UnityEngine;

public class Priest : Unit
{
    protected override void UnitSpecialStart()
    {
        if (faction == Faction.Army)
        {
            // Each relic 60 source adds 1.5 × the base range: base 2 becomes 5 with one source and
            // 8 with both.
            float calculatedRange = attackRange;
            if (RelicManager.instance.CheckRelicActive(60))
            {
                calculatedRange += attackRange * 1.5f;
            }
            if (MasteryManager.instance.CheckRelicActive(60))
            {
                calculatedRange += attackRange * 1.5f;
            }
            SetAttackRange(calculatedRange);
        }
    }

    protected override void UnitSpecialUpdate()
    {
        if (target == null)
        {
            // Searching is throttled by findTargetCooldown, so a Priest with nobody to heal
            // rescans only at that interval.
            if (Time.time - lastFindTargetTime >= findTargetCooldown)
            {
                FindHealTarget();
                lastFindTargetTime = Time.time;
            }
        }
        else
        {
            if (AttackTimer < attackCooldown)
            {
                return;
            }

            float distance = Vector2.Distance(transform.position, target.position);
            Unit unit = target.GetComponent<Unit>();
            if (unit == null)
            {
                return;
            }
            float targetRadius = unit.radius;

            if (distance <= attackRange + targetRadius)
            {
                FlipSprite();
                Heal();
            }
            else
            {
                FlipSprite();
                MoveTowardsTarget();
            }
        }



    }

    public void FindHealTarget()
    {
        if (target != null)
        {
            return;
        }
        // Candidates are the units in the manager's list that aren't enemies, aren't buildings and
        // are below max HP. The nearest one wins, and on equal distances the first found is kept
        // because the comparison is strict. If none qualifies, target stays null.
        Unit[] targetList = unitManager.allUnitListIncludingBuildings.ToArray();
        Unit nearestUnit = null;
        float closestDistance = Mathf.Infinity;

        foreach (Unit targetUnit in targetList)
        {
            if (IsEnemy(targetUnit))
            {
                continue;
            }
            if (targetUnit.isBuilding)
            {
                continue;
            }
            if (targetUnit.currentHP >= targetUnit.maxHP)
            {
                continue;
            }

            float distance = Vector2.Distance(transform.position, targetUnit.transform.position);

            if (distance < closestDistance)
            {
                closestDistance = distance;
                nearestUnit = targetUnit;
            }
        }

        if (nearestUnit != null)
        {
            target = nearestUnit.transform;
        }
    }

    public void Heal()
    {
        Unit unit = target.GetComponent<Unit>();
        // A target already at full HP is dropped here so the next update searches for a new one.
        if (target == null || unit == null || unit.currentHP >= unit.maxHP)
        {
            target = null;
            return;
        }

        animator.SetTrigger("Attack");
        Invoke(nameof(DealHeal), attackWindupTime);
        Invoke(nameof(PlayAttackSound), attackSoundDelay);
        // Resetting AttackTimer makes the update return early until the cooldown passes again.
        AttackTimer = 0;
    }

    private void DealHeal()
    {
        if (target != null)
        {
            if (target.GetComponent<Unit>() != null)
            {

                // These checks are repeated because DealHeal runs after a delay, when the target
                // may be gone or dead.
                if (target.GetComponent<Unit>().currentHP > 0)
                {
                    Unit _unit = target.GetComponent<Unit>();
                    if (faction == Faction.Army)
                    {
                        if (RelicManager.instance.CheckRelicActive(22))
                        {
                            // Relic 22 raises both max and current HP by 5 per source before
                            // RecoverHP adds currentAtk.
                            _unit.maxHP = _unit.maxHP + 5;
                            _unit.currentHP = _unit.currentHP + 5;
                        }
                        if (MasteryManager.instance.CheckRelicActive(22))
                        {
                            _unit.maxHP = _unit.maxHP + 5;
                            _unit.currentHP = _unit.currentHP + 5;
                        }

                    }
                    _unit.RecoverHP(currentAtk);
                }
            }
        }

    }
}

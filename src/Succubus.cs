/*
 * Ranged unit on ArcherAI with two army relic effects. Relic 80 trades its lifesteal for a faster
 * attack at start. Relic 79 gives each shot a chance to convert the target into an army unit. The
 * conversion is checked after the bullet is spawned, within the same FireBullet call.
 */
using UnityEngine;

public class Succubus : Unit
{
    public GameObject bulletPrefab;

    protected override void UnitSpecialStart()
    {
        if (faction == Faction.Army)
        {
            int level = 0;
            if (RelicManager.instance.CheckRelicActive(80))
            {
                // Relic 80 clears the unit's own stealHealth, and with it the bullets' lifesteal.
                stealHealth = false;
                specialDescKey = null;
                level = level + 1;
            }
            if (MasteryManager.instance.CheckRelicActive(80))
            {
                stealHealth = false;
                specialDescKey = null;
                level = level + 1;
            }
            // The cooldown divisor depends on source count and isn't stacked. One source halves
            // attackCooldown and both divide it by 3, so 1.2 s becomes 0.6 s or 0.4 s.
            if (level == 1)
            {
                attackCooldown = attackCooldown / 2;
            }
            if (level == 2)
            {
                attackCooldown = attackCooldown / 3;
            }

        }
    }

    protected override void UnitSpecialUpdate()
    {
        ArcherAI();
    }

    private void FireBullet()
    {
        if (target != null)
        {
            Unit _targetUnit = target.GetComponent<Unit>();
            if (_targetUnit != null)
            {
                Bullet bullet = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity).GetComponent<Bullet>();
                bullet.faction = faction;
                bullet.atk = currentAtk;
                bullet.antiArmour = antiArmour;
                bullet.stealHP = stealHealth;
                bullet.parentUnit = this;
                bullet.SetTargetPosition(target.position);
            }
        }
        if (faction == Faction.Army)
        {
            int level = 0;
            if (RelicManager.instance.CheckRelicActive(79))
            {
                level = level + 1;
            }
            if (MasteryManager.instance.CheckRelicActive(79))
            {
                level = level + 1;
            }
            // level counts the active sources of relic 79; with none, no roll is made.
            if (level == 0)
            {
                return;
            }
            // Integer Range returns 0–99, so the roll succeeds on 11 of the 100 values at level 1
            // and 21 at level 2.
            if (UnityEngine.Random.Range(0, 100) <= 10 * level)
            {
                if (target == null)
                {
                    return;
                }
                Unit _unit = target.GetComponent<Unit>();
                if (_unit != null)
                {
                    if (_unit.currentHP <= 0)
                    {
                        return;
                    }
                    if (target.GetComponent<Building>() != null)
                    {
                        return;
                    }
                    // Conversion spawns an army unit from the target at the target's position,
                    // then kills and destroys the original. Dead units and buildings are excluded.
                    UnitManager.instance.SpawnArmyUnit(_unit, _unit.transform.position);
                    _unit.TakeDamage(_unit.currentHP, false);
                    Destroy(_unit.gameObject);
                }

            }

        }
    }
}

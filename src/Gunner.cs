/*
 * Ranged unit firing normal bullets through the archer AI. Army units with relic 94 also throw a
 * triple-damage grenade on a separate timer. Relic 92 trades health for attack speed. Both relics
 * are counted per source, the relic manager and the mastery manager.
 */
using UnityEngine;

public class Gunner : Unit
{
    public GameObject bulletPrefab;
    public GameObject grenadePrefab;
    public float grenadeTime = 10;
    private float grenadeTimer;
    protected override void UnitSpecialStart()
    {
        if (faction == Faction.Army)
        {
            int count = 0;
            if (relicManager.CheckRelicActive(92))
            {
                count++;
            }
            if (masteryManager.CheckRelicActive(92))
            {
                count++;
            }

            // One source of relic 92 removes half of basic HP and two remove all of it, with max
            // HP floored at 1 and current HP refilled; with 100 basic and 100 max HP this gives 50
            // or 1. The cooldown is set to 0.5 s or 0.33 s whatever its previous value.
            if (count == 1)
            {
                maxHP -= basicHP * 0.5f;
                if (maxHP < 1)
                {
                    maxHP = 1;
                }
                currentHP = maxHP;
                attackCooldown = 0.5f;
            }
            if (count == 2)
            {
                maxHP -= basicHP * 1;
                if (maxHP < 1)
                {
                    maxHP = 1;
                }
                currentHP = maxHP;
                attackCooldown = 0.33f;
            }

            // Only both sources of relic 94 together halve the grenade interval to 5 s; a single
            // source keeps grenadeTime, which defaults to 10.
            if (relicManager.CheckRelicActive(94) && masteryManager.CheckRelicActive(94))
            {
                grenadeTime = 5;
            }
        }
    }

    protected override void UnitSpecialUpdate()
    {
        ArcherAI();

        // The grenade timer advances for every faction and resets at each interval even when no
        // grenade is thrown, so a missed interval waits a full period for the next chance.
        grenadeTimer += Time.deltaTime;

        if(grenadeTimer>=grenadeTime){
            grenadeTimer = 0;
            if(faction == Faction.Army){
                if (relicManager.CheckRelicActive(94)||masteryManager.CheckRelicActive(94))
                {
                    if (target != null)
                    {
                        float distance = Vector2.Distance(transform.position, target.position);
                        float targetRadius = target.GetComponent<Unit>().radius;
            
                        // Uses the same range rule as the normal attack: attack range plus the
                        // target's radius.
                        if (distance <= attackRange + targetRadius)
                        {
                            FireGrenade();
                        }
                    }
                }
            }
        }
    }

    private void FireBullet()
    {
        if (target != null && target.GetComponent<Unit>() != null)
        {
            GameObject arrowObj = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity);
            Bullet arrow = arrowObj.GetComponent<Bullet>();
            arrow.faction = faction;
            arrow.atk = currentAtk;
            arrow.antiArmour = antiArmour;
            arrow.parentUnit = this;
            arrow.stealHP = stealHealth;
            arrow.SetTargetPosition(target.position);
        }
    }

    private void FireGrenade()
    {
        if (target != null && target.GetComponent<Unit>() != null)
        {
            GameObject arrowObj = Instantiate(grenadePrefab, firePoint.position, Quaternion.identity);
            Bullet arrow = arrowObj.GetComponent<Bullet>();
            arrow.faction = faction;
            // Grenade damage is triple the current attack, so 12 attack deals 36.
            arrow.atk = currentAtk * 3;
            arrow.antiArmour = antiArmour;
            arrow.parentUnit = this;
            arrow.stealHP = stealHealth;
            arrow.SetTargetPosition(target.position);
        }
    }
}

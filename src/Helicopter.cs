/*
 * Ranged unit whose main shots come from the archer AI. Army copies with relic 106 also fire small
 * bullets on their own timer. Relic 106 is counted per source: one source sets the interval to 1 s
 * and two set it to 0.5 s; otherwise shootCD keeps its inspector value.
 */
using UnityEngine;

public class Helicopter : Unit
{
    public GameObject bulletPrefab;
    public GameObject bulletPrefab_small;
    private float shootTimer;
    public float shootCD;
    protected override void UnitSpecialStart()
    {
        shootTimer = 0;

        if (faction == Faction.Army)
        {
            int count = 0;
            if (relicManager.CheckRelicActive(106))
            {
                count++;
            }
            if (masteryManager.CheckRelicActive(106))
            {
                count++;
            }

            if (count == 1)
            {
                shootCD = 1f;
            }
            if (count == 2)
            {
                shootCD = 0.5f;
            }
        }
    }

    protected override void UnitSpecialUpdate()
    {
        ArcherAI();

        if (faction != Faction.Army)
        {
            return;
        }

        // With an interval of zero, the timer check would pass on every frame, so a zero shootCD
        // turns the extra shots off.
        if (shootCD == 0)
        {
            return;
        }
        shootTimer += Time.deltaTime;
        // The timer resets at each interval even when no target is in range; a small bullet only
        // fires when the distance is within attack range plus the target's radius.
        if (shootTimer >= shootCD)
        {
            shootTimer = 0;

            if (target != null)
            {
                float distance = Vector2.Distance(transform.position, target.position);
                float targetRadius = target.GetComponent<Unit>().radius;

                if (distance <= attackRange + targetRadius)
                {
                    FireBullet_small();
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

    /// <summary>
    /// Small bullets deal the full current attack and, unlike the main bullet, also carry the name
    /// key.
    /// </summary>
    private void FireBullet_small()
    {
        if (target != null && target.GetComponent<Unit>() != null)
        {
            GameObject arrowObj = Instantiate(bulletPrefab_small, firePoint.position, Quaternion.identity);
            Bullet arrow = arrowObj.GetComponent<Bullet>();
            arrow.faction = faction;
            arrow.atk = currentAtk ;
            arrow.antiArmour = antiArmour;
            arrow.parentUnit = this;
            arrow.stealHP = stealHealth;
            arrow.parentUnitNameKey = nameKey;
            arrow.SetTargetPosition(target.position);
        }
    }
}

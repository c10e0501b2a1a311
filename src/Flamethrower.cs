/*
 * Ranged unit firing flame bullets that are not destroyed on collision; for the Army, relics 98,
 * 99 and 100 are checked in both the relic manager and the mastery manager. Relic 98 swaps the
 * projectile, 99 raises attack and adds a chance on each shot for the unit to damage itself, and
 * 100 leaves a damage area where the unit dies.
 */
using UnityEngine;

public class Flamethrower : Unit
{
    public GameObject bulletPrefab_Red;
    public GameObject bulletPrefab_Blue;
    public GameObject bulletPrefab;
    public DamageArea area;
    private bool deathEffectDone;
    protected override void UnitSpecialStart()
    {
        if (faction != Faction.Army)
        {
            return;
        }

        // Either source of relic 98 switches to the blue prefab; otherwise the inspector's
        // bulletPrefab stays.
        if (relicManager.CheckRelicActive(98) || masteryManager.CheckRelicActive(98))
        {
            bulletPrefab = bulletPrefab_Blue;
        }

        // Each source of relic 99 adds twice the basic attack, so 10 becomes 30 or 50.
        if (relicManager.CheckRelicActive(99))
        {
            currentAtk += 2 * basicAtk;
        }
        if (masteryManager.CheckRelicActive(99))
        {
            currentAtk += 2 * basicAtk;
        }
    }

    protected override void UnitSpecialUpdate()
    {
        ArcherAI();

        if (faction != Faction.Army)
        {
            return;
        }

        // deathEffectDone makes the death area spawn at most once, since this check runs on every
        // frame while HP stays at or below zero.
        if (currentHP <= 0 && deathEffectDone == false)
        {
            deathEffectDone = true;
            if (relicManager.CheckRelicActive(100) || masteryManager.CheckRelicActive(100))
            {
                DamageArea deadArea = Instantiate(area, transform.position, Quaternion.identity);
                deadArea.faction = faction;
                deadArea.damage = currentAtk;
            }
        }
    }

    private void FireBullet()
    {
        if (target != null && target.GetComponent<Unit>() != null)
        {
            GameObject ballObj = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity);
            Bullet ball = ballObj.GetComponent<Bullet>();
            ball.faction = faction;
            ball.atk = currentAtk;
            ball.antiArmour = antiArmour;
            ball.parentUnitNameKey = nameKey;
            ball.parentUnit = this;
            ball.stealHP = stealHealth;
            ball.destroyOnCollider = false;
            ball.SetTargetPosition(target.position);

            //致命一击
            if (faction != Faction.Army)
            {
                return;
            }

            // Random.Range(0, 100) returns 0 to 99, so the roll succeeds on 0 to 5 (6%) with one
            // source and on 0 to 10 (11%) with two. On success the unit takes damage equal to its
            // own current HP; the bullet has already been fired either way.
            int rank = 0;
            if (relicManager.CheckRelicActive(99))
            {
                rank++;
            }
            if (masteryManager.CheckRelicActive(99))
            {
                rank++;
            }
            if (rank == 0)
            {
                return;
            }

            if (Random.Range(0, 100) <= 5 * rank)
            {
                TakeDamage(currentHP, true);
            }
        }
    }
}

/*
 * Ranged unit that fires Stone_Fly projectiles through the shared archer AI and, when it fights
 * for the Army, summons scouts over time. summonTimer only counts up for Army units. Each time it
 * reaches 30 seconds it resets, and one scout is summoned for each active source of relic 107 (the
 * relic manager and the mastery manager), so a cycle gives zero, one or two scouts.
 */
using UnityEngine;

public class Airship : Unit
{
    public GameObject bulletPrefab;
    public Unit scout;

    public float summonTimer;
    protected override void UnitSpecialStart()
    {
        summonTimer = 0;
    }

    protected override void UnitSpecialUpdate()
    {
        ArcherAI();
        if (faction != Faction.Army)
        {
            return;
        }

        summonTimer += Time.deltaTime;
        if (summonTimer >= 30)
        {
            summonTimer = 0;

            if (relicManager.CheckRelicActive(107))
            {
                SummonUnit(scout);
            }
            if (masteryManager.CheckRelicActive(107))
            {
                SummonUnit(scout);
            }
        }
    }

    private void FireBullet()
    {
        if (target != null && target.GetComponent<Unit>() != null)
        {
            GameObject ballObj = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity);
            Stone_Fly ball = ballObj.GetComponent<Stone_Fly>();
            ball.faction = faction;
            ball.atk = currentAtk;
            ball.antiArmour = antiArmour;
            ball.parentUnit = this;
            ball.stealHP = stealHealth;
            ball.Fire(transform.position, target);
        }
    }
}

/*
 * Ranged unit driven by the archer AI. For the Army, relic 103 replaces the bullets with the laser
 * prefab and sound, and doubles the laser's lifetime at long range. Relic 104 heals the unit once
 * per second.
 */
using UnityEngine;

public class Gatling : Unit
{
    public GameObject bulletPrefab;
    public GameObject Lazer;
    public AudioClip lazerSound;
    private float healTimer;
    protected override void UnitSpecialStart()
    {
        if (faction != Faction.Army)
        {
            return;
        }

        if (relicManager.CheckRelicActive(103) || masteryManager.CheckRelicActive(103))
        {
            bulletPrefab = Lazer;
            attackSound = lazerSound;
            Debug.Log(bulletPrefab.name);
        }
    }

    protected override void UnitSpecialUpdate()
    {
        ArcherAI();


        // healTimer runs for every faction, but only Army units heal. Each tick, after more than
        // one second, gives 10% of max HP per active relic 104 source, so 200 max HP recovers 20
        // or 40.
        healTimer += Time.deltaTime;
        if (healTimer > 1f)
        {
            healTimer = 0;
            if (faction == Faction.Army)
            {
                if (relicManager.CheckRelicActive(104))
                    RecoverHP(maxHP * 0.1f);
                if (masteryManager.CheckRelicActive(104))
                    RecoverHP(maxHP * 0.1f);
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

            if (faction != Faction.Army)
            {
                return;
            }

            if (relicManager.CheckRelicActive(103) || masteryManager.CheckRelicActive(103))
            {
                //最大距离翻倍
                if (attackRange >= 5)
                {
                    arrow.lifeTime *= 2; ;
                }
            }
        }
    }
}

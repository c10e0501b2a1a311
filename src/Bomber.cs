/*
 * Ranged unit on ArcherAI that launches Stone_Fly projectiles at a live Unit target. For army
 * bombers, FireBullet raises the projectile's attack while the bomber is damaged (relic 78) and
 * enlarges its blast (relic 77). Each relic is counted once from RelicManager and once from
 * MasteryManager. Every enlarged shot costs the bomber a share of its own max HP.
 */
using UnityEngine;

public class Bomber : Unit
{
    public GameObject bulletPrefab; // 子弹预制体

    protected override void UnitSpecialUpdate()
    {
        ArcherAI();
    }

    void FireBullet()
    {
        if (target != null && target.GetComponent<Unit>() != null)
        {
            Stone_Fly bullet = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity).GetComponent<Stone_Fly>();
            bullet.faction = faction;

            int sourceCount = 0;
            // The bonus counts only while currentHP differs from maxHP, so at full health
            // sourceCount stays 0.
            if (faction == Faction.Army && currentHP != maxHP)
            {
                if (RelicManager.instance.CheckRelicActive(78))
                {
                    sourceCount += 1;
                }
                if (MasteryManager.instance.CheckRelicActive(78))
                {
                    sourceCount += 1;
                }
            }
            // Each source adds 150% of currentAtk. For example, atk 10 gives 25 with one source
            // and 40 with two.
            bullet.atk = currentAtk + 1.5f * currentAtk * sourceCount;


            bullet.antiArmour = antiArmour;

            int extendBlast = 0;
            if (faction == Faction.Army)
            {
                float scaleAdjust = bullet.scaleAdjustToBlast;
                if (RelicManager.instance.CheckRelicActive(77))
                {
                    extendBlast += 1;
                }
                if (MasteryManager.instance.CheckRelicActive(77))
                {
                    extendBlast += 1;
                }

                // One source sets the blast scale to 1.73 and two set it to 2.24. With none, the
                // projectile's own scaleAdjustToBlast is written back unchanged.
                if (extendBlast == 1)
                {
                    scaleAdjust = 1.73f;
                }
                if (extendBlast == 2)
                {
                    scaleAdjust = 2.24f;
                }
                bullet.scaleAdjustToBlast = scaleAdjust;
            }

            if (extendBlast != 0)
            {
                // Self-damage is 5% of max HP per source, so maxHP 200 with both sources costs 20
                // HP per shot. extendBlast can be non-zero only for army units.
                TakeDamage(maxHP * 0.05f * extendBlast, true, true, false);
            }


            bullet.Fire(transform.position, target);
        }
    }
}

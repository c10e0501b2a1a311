/*
 * Ranged unit on ArcherAI whose army relics 65, 66 and 67 each act twice. At start they raise
 * currentAtk by multiples of basicAtk. In FireBullet, the number of active sources (0–2, relic
 * plus mastery) sets a level that reshapes the bullet. All bullet changes are applied before
 * SetTargetPosition is called.
 */
using UnityEngine;

public class Imp : Unit
{
    public GameObject bulletPrefab;

    protected override void UnitSpecialStart()
    {
        if (faction != Faction.Army)
        {
            return;
        }
        // Bonuses add up from basicAtk and don't compound. With basicAtk 4, relic 65 from both
        // sources plus relic 67 from one source adds 4 + 4 + 40 = 48 to currentAtk.
        if (relicManager.CheckRelicActive(65))
        {
            currentAtk = currentAtk + basicAtk;
        }
        if (masteryManager.CheckRelicActive(65))
        {
            currentAtk = currentAtk + basicAtk;
        }

        if (relicManager.CheckRelicActive(66))
        {
            currentAtk = currentAtk + basicAtk * 0.5f;
        }
        if (masteryManager.CheckRelicActive(66))
        {
            currentAtk = currentAtk + basicAtk * 0.5f;
        }
        if (relicManager.CheckRelicActive(67))
        {
            currentAtk = currentAtk + basicAtk * 10;
        }
        if (masteryManager.CheckRelicActive(67))
        {
            currentAtk = currentAtk + basicAtk * 10;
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
                bullet.parentUnit = this;
                bullet.stealHP = stealHealth;
                if (faction == Faction.Army)
                {
                    // Relic 65 slows the bullet and stretches its lifetime by the same factor, so
                    // speed × lifetime (the distance covered) stays unchanged: ×0.5 speed and ×2
                    // lifetime at level 1, ×0.25 and ×4 at level 2.
                    int level = 0;
                    if (relicManager.CheckRelicActive(65))
                    {
                        level = level + 1;
                    }
                    if (masteryManager.CheckRelicActive(65))
                    {
                        level = level + 1;
                    }
                    if (level == 1)
                    {
                        bullet.arrowSpeed = bullet.arrowSpeed * 0.5f;
                        bullet.lifeTime = bullet.lifeTime * 2;
                    }
                    if (level == 2)
                    {
                        bullet.arrowSpeed = bullet.arrowSpeed * 0.25f;
                        bullet.lifeTime = bullet.lifeTime * 4;
                    }

                    level = 0;
                    if (relicManager.CheckRelicActive(66))
                    {
                        level = level + 1;
                    }
                    if (masteryManager.CheckRelicActive(66))
                    {
                        level = level + 1;
                    }
                    if (level == 1)
                    {
                        // The new scale replaces the prefab's own. x and y become 3 at level 1 or
                        // 5 at level 2, and z stays 0 from Vector3.zero.
                        Vector3 vector = Vector3.zero;
                        vector.x = 3;
                        vector.y = 3;
                        bullet.gameObject.transform.localScale = vector;
                    }
                    if (level == 2)
                    {
                        Vector3 vector = Vector3.zero;
                        vector.x = 5;
                        vector.y = 5;
                        bullet.gameObject.transform.localScale = vector;
                    }

                    level = 0;
                    if (relicManager.CheckRelicActive(67))
                    {
                        level = level + 1;
                    }
                    if (masteryManager.CheckRelicActive(67))
                    {
                        level = level + 1;
                    }
                    if (level > 0)
                    {
                        // Integer Random.Range excludes 100 and returns 0–99. The <= test
                        // therefore passes for 46 of the 100 values at level 1 and 91 at level 2,
                        // and on success the bullet gets harmFriend.
                        if (UnityEngine.Random.Range(0, 100) <= 45 * level)
                        {
                            bullet.harmFriend = true;
                        }
                    }
                }
                bullet.SetTargetPosition(target.position);
            }
        }
    }
}

/*
 * Melee commander unit on SoldierAI with an extra target search. FindTarget_LeftHalf first looks
 * for enemies in a wide horizontal strip at the unit's height. If that leaves target empty, it
 * falls back to the nearest enemy anywhere whose x is below maxX. Both passes skip enemies inside
 * attackBlind and those FlyGroundAvailable rejects, and both flip the sprite toward the chosen
 * target.
 */
using System.Collections.Generic;
using UnityEngine;

public class Commander_1_Soldier : Unit
{
    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }

    /// <summary>
    /// Upper x limit for the fallback search; enemies at or beyond it are ignored.
    /// </summary>
    public float maxX = 20f;
    public void FindTarget_LeftHalf()
    {
        FindHorizontalTarget_LeftHalf();
        if (target != null)
        {
            return;
        }

        // ToArray copies the list, buildings included, so the loop works on a snapshot.
        Unit[] enemies = UnitManager.instance.allUnitListIncludingBuildings.ToArray();
        Unit nearestEnemy = null;
        float closestDistance = Mathf.Infinity;

        foreach (Unit e in enemies)
        {
            if (IsEnemy(e))
            {
                if (e.transform.position.x < maxX)
                {
                    float distance = Vector2.Distance(transform.position, e.transform.position);
                    if (distance < closestDistance && distance > attackBlind && FlyGroundAvailable(e))
                    {
                        closestDistance = distance;
                        nearestEnemy = e;
                    }
                }
            }
        }
        if (nearestEnemy != null)
        {
            target = nearestEnemy.transform; // 设定目标
            FlipSprite();
        }
    }

    private void FindHorizontalTarget_LeftHalf()
    {
        // 1. 构建水平 AABB (宽 30，高 0.8) 中心放在 (5.6, y)
        Vector2 hitSize = new Vector2(30f, 0.8f);
        // The strip spans x from -9.4 to 20.6 (centre 5.6, width 30) and reaches 0.4 above and
        // below the unit.
        Collider2D[] hits = Physics2D.OverlapBoxAll(new Vector3(5.6f, transform.position.y, 0f), hitSize, 0f);

        // 2. 筛选出敌对的 Unit
        List<Unit> candidates = new List<Unit>();
        foreach (Collider2D col in hits)
        {
            Unit u = col.GetComponent<Unit>();
            if (u != null && IsEnemy(u))
            {
                candidates.Add(u);
            }
        }

        // With no enemies in the strip, target is left unchanged and the caller goes on to its
        // checks.
        if (candidates.Count == 0)
            return;

        // 3. 找最近的
        Unit nearest = null;
        float closestDist = Mathf.Infinity;
        foreach (Unit u in candidates)
        {
            float dist = Vector2.Distance(transform.position, u.transform.position);
            if (dist < closestDist && dist > attackBlind && FlyGroundAvailable(u))
            {
                closestDist = dist;
                nearest = u;
            }
        }

        // 4. 设置目标并翻转
        if (nearest != null)
        {
            target = nearest.transform;
            FlipSprite();
        }
    }
}

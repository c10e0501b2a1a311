/*
 * Timed unit that only seeks enemies left of maxX, attacks in range by spawning a blast on the
 * target, and dies when its lifetime runs out. Awake reads the lifetime from the luggage manager
 * and shortens the retarget throttle to 0.1 s. Update replaces the shared AI loop with its own
 * search, attack and move steps. FindTarget_LeftHalf first tries a vertical strip around the unit,
 * then falls back to the nearest enemy anywhere.
 */
using System.Collections.Generic;
using UnityEngine;

public class Luggage : Unit
{
    public float lifeTime;
    private float lifeTImer;
    public float maxX = 20;
    public Bullet_Blast blastPrefab;
    protected override void UnitSpecialAwake()
    {
        findTargetCooldown = 0.1f;
        stealHealth = true;
        // lifeTime is overwritten from the luggage manager here, so an inspector value has no
        // effect.
        lifeTime = BuildingManager.instance.luggageManager.luggageLifeTime;
        lifeTImer = 0;
        isLuggage = true;
    }

    protected override void UnitSpecialStart()
    {
        isLuggage = true;
    }

    protected override void UnitSpecialUpdate()
    {
        // Die is called once the timer reaches lifeTime, but the rest of this update still runs in
        // the same frame.
        lifeTImer += Time.deltaTime;
        if (lifeTImer >= lifeTime)
        {
            Die();
        }

        //目标死亡
        if (target == null)
        {
            // With no target, the unit stops its walk animation and sets its agent destination to
            // its own position, so it stands still while searching.
            animator.SetBool("Moving", false);
            navMeshAgent.SetDestination(this.transform.position);
            if (Time.time - lastFindTargetTime >= findTargetCooldown)
            {
                FindTarget_LeftHalf();
                lastFindTargetTime = Time.time;
                return;
            }
        }
        //有目标
        if (target != null)
        {
            // While the attack timer is below cooldown, the unit neither moves nor attacks.
            if (AttackTimer < attackCooldown)
            {
                return;
            }

            float distance = Vector2.Distance(transform.position, target.position);
            float targetRadius = target.GetComponent<Unit>().radius;

            // In range means within attack range plus the target's radius.
            if (distance <= attackRange + targetRadius)
            {
                Attack();
            }
            else
            {
                TryToReTarget();
                MoveTowardsTarget();
            }
        }

    }

    /// <summary>
    /// The blast lands on the target, or on this unit when the target is gone; only faction and
    /// damage are set on it.
    /// </summary>
    protected override void UnitSpecialAttackEffect()
    {
        if (target != null)
        {
            Bullet_Blast blast = Instantiate(blastPrefab, target.transform.position, Quaternion.identity);
            blast.faction = faction;
            blast.damage = currentAtk;
        }
        else
        {
            Bullet_Blast blast = Instantiate(blastPrefab, transform.position, Quaternion.identity);
            blast.faction = faction;
            blast.damage = currentAtk;
        }
    }


    public void FindTarget_LeftHalf()
    {
        // Only when the strip search leaves the target null are all units and buildings scanned.
        FindHorizontalTarget_LeftHalf();
        if (target != null)
        {
            return;
        }
        Unit[] enemies = UnitManager.instance.allUnitListIncludingBuildings.ToArray();

        Unit closestEnemy = null;
        float minDistance = Mathf.Infinity;

        foreach (var enemy in enemies)
        {
            if (this.IsEnemy(enemy))
            {
                // Enemies at or beyond maxX (default 20) are skipped, so an enemy at x = 20 is
                // never picked.
                if(enemy.transform.position.x >= maxX){
                    continue;
                }
                float distance = Vector2.Distance(transform.position, enemy.transform.position);
                // Keeps the closest enemy that is farther than attackBlind and passes
                // FlyGroundAvailable; if none qualifies, the target stays null and the next search
                // waits for findTargetCooldown.
                if (distance < minDistance && distance > attackBlind && FlyGroundAvailable(enemy))
                {
                    minDistance = distance;
                    closestEnemy = enemy;
                }
            }
        }

        if (closestEnemy != null)
        {
            target = closestEnemy.transform;
            FlipSprite();
        }
    }

    private void FindHorizontalTarget_LeftHalf()
    {
        // The box is 1 wide and 30 tall and centred on the unit, so it covers enemies within half
        // a unit horizontally across a tall vertical band.
        Vector2 size = new Vector2(1, 30);
        Collider2D[] results = Physics2D.OverlapBoxAll(transform.position, size, 0);

        List<Unit> enemies = new List<Unit>();

        foreach (var collider in results)
            {
                Unit unit = collider.GetComponent<Unit>();
                if (unit != null && this.IsEnemy(unit))
                {
                    enemies.Add(unit);
                }
            }

        if (enemies.Count != 0)
        {
            Unit closestEnemy = null;
            float minDistance = Mathf.Infinity;

            foreach (var enemy in enemies)
            {
                float distance = Vector2.Distance(transform.position, enemy.transform.position);
                // Uses the same filters as the full scan, with maxX applied here rather than while
                // collecting.
                if (distance < minDistance && distance > attackBlind && enemy.transform.position.x < maxX && FlyGroundAvailable(enemy))
                {
                    minDistance = distance;
                    closestEnemy = enemy;
                }
            }

            if (closestEnemy != null)
            {
                target = closestEnemy.transform;
                FlipSprite();
            }
        }
    }


}

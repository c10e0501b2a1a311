/*
 * Ranged siege unit with a dead zone: attackBlindRange is copied into the base attackBlind in
 * Awake. Its own Update fires only when the target lies between that minimum and attackRange plus
 * the target's radius. Firing is delayed: the attack animation starts first, and FireBullet spawns
 * a Stone_Fly after attackWindupTime.
 */
using UnityEngine;

public class Catapult : Unit
{
    public GameObject bulletPrefab;     // 子弹预制体
    public float attackBlindRange;
    protected override void UnitSpecialAwake()
    {
        attackBlind = attackBlindRange;
    }

    protected override void UnitSpecialUpdate()
    {
        if (target == null)
        {
            // A new search waits until the attack is ready and findTargetCooldown has passed since
            // the last search.
            if(AttackTimer >= attackCooldown && Time.time - lastFindTargetTime >= findTargetCooldown)
            {
                FindTarget();
                lastFindTargetTime = Time.time;
            }
        }
        else
        {
            if (AttackTimer < attackCooldown)
            {
                return;
            }

            float distance = Vector2.Distance(transform.position, target.position);
            float targetRadius = target.GetComponent<Unit>().radius;

            // Example: attackRange 6, target radius 0.5 and blind range 2 give a firing band from
            // 2 to 6.5.
            if (distance <= (attackRange + targetRadius) && distance >= attackBlindRange)
            {
                // Setting the destination to its own position halts the NavMeshAgent during the
                // shot.
                navMeshAgent.SetDestination(transform.position); // 停止移动
                animator.SetTrigger("Attack");
                FlipSprite();
                AttackTimer = 0;

                Invoke("FireBullet", attackWindupTime);
                Invoke("PlayAttackSound", attackSoundDelay);
            }
            else if(distance >= attackBlindRange)
            {
                // Target beyond range: search again, then advance toward the target.
                FindTarget();
                MoveTowardsTarget();
            }
            else
            {
                // Target inside the dead zone: the catapult does not move and only searches again.
                FindTarget();
            }
        }
    }

    void FireBullet()
    {
        // The target may have died during the windup, so it is checked again before the stone is
        // spawned.
        if (target != null && target.GetComponent<Unit>() != null)
        {
            Stone_Fly bullet = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity).GetComponent<Stone_Fly>();
            bullet.faction = faction;
            bullet.atk = currentAtk;
            bullet.antiArmour = antiArmour;
            bullet.parentUnit = this;
            bullet.Fire(firePoint.position, target);
        }
    }
}

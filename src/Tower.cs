/*
 * Runs a friendly shooting tower through its Unit component. Update finds a target on the find
 * cooldown. When the target is within attack range plus its radius and the attack timer is full,
 * Update resets the timer and schedules FireBullet after attackWindupTime. FireBullet checks that
 * the target still exists and aims a bullet at its position at that moment.
 */
using UnityEngine;

public class Tower : Building
{
    public GameObject bulletPrefab;
    public Transform firePoint;
    [HideInInspector]
    public Unit unitScript;
    protected override void BuildingSpecialAwake()
    {
        unitScript = GetComponent<Unit>();
    }
    public void Update()
    {
        if(unitScript.target == null)
        {
            if (Time.time - unitScript.lastFindTargetTime >= unitScript.findTargetCooldown)
            {
                unitScript.FindTarget();
                unitScript.lastFindTargetTime = Time.time;
            }
        }
        else
        {
            float distanceToTarget = Vector2.Distance(transform.position, unitScript.target.position);
            float targetRadius = unitScript.target.GetComponent<Unit>().radius;
            if (distanceToTarget <= (unitScript.attackRange+targetRadius) && unitScript.AttackTimer >= unitScript.attackCooldown)
            {   
                unitScript.AttackTimer = 0f;//重置攻击时间
                // Invoke calls by method name, so renaming FireBullet breaks the shot; the bullet
                // spawns only after the windup delay.
                Invoke("FireBullet",unitScript.attackWindupTime);
            }
            else
            {//间隔重选目标，以免锁定重型目标，攻击范围变化时的目标重选
                // Ready but out of range, so the tower retargets instead of waiting.
                if(unitScript.AttackTimer > unitScript.attackCooldown)
                {
                    unitScript.TryToReTarget();
                }
            }
        }
    }

    private void FireBullet()
    {

        // The target may be gone after the windup delay.
        if(unitScript.target != null && unitScript.target.GetComponent<Unit>() != null)//检查目标是仍然激活
        {
            var bullet = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity).GetComponent<Bullet>();
            bullet.faction = unitScript.faction;
            bullet.atk = unitScript.currentAtk;
            bullet.antiArmour = unitScript.antiArmour;
            bullet.SetTargetPosition(unitScript.target.position);
        }
    }
}

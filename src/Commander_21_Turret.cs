/*
 * Stationary ranged commander unit. Start adds the current Commander_21's range, attack and HP
 * bonuses to the base values and fills HP. Every 2 s of unscaled time, armour is set to
 * armourPerRepairBuilding times the number of shut-down BuildingName_101 buildings. Update fires
 * when the target is within range plus its radius and otherwise only retargets. FireBullet then
 * launches a Bullet at the target's position after the windup.
 */
using UnityEngine;

public class Commander_21_Turret : Unit
{
    public GameObject bulletPrefab;     // 子弹预制体
    float checkTimer;
    public int armourPerRepairBuilding;
    protected override void UnitSpecialStart()
    {
        checkTimer = 0;
        // GetComponent gives null when the current commander has no Commander_21, and then the
        // turret keeps its base stats.
        Commander_21 commander = commanderManager.currentCommander.GetComponent<Commander_21>();

        if (commander != null)
        {
            attackRange += commander.rangeBonus;
            currentAtk = basicAtk + commander.atkBonus;
            maxHP = basicHP + commander.hpBonus;
            currentHP = maxHP;
        }
    }

    protected override void UnitSpecialUpdate()
    {
        // Unscaled time keeps the armour refresh at 2 real seconds whatever the game's time scale.
        checkTimer += Time.unscaledDeltaTime;

        if(checkTimer > 2f)
        {
            checkTimer = 0f;

            int repairBuildingCount = 0;
            foreach (var building in BuildingManager.instance.buildingList)
            {
                if (building != null && building.nameKey == "BuildingName_101" && building.isShutdown == true)
                {
                    repairBuildingCount += 1;
                }
            }    
            // Armour is overwritten, not added to. For example, 3 per building with 4 matching
            // buildings gives 12, and none gives 0.
            armour = armourPerRepairBuilding * repairBuildingCount;
        }

        if (target == null)
        {
            if (AttackTimer >= attackCooldown && Time.time - lastFindTargetTime >= findTargetCooldown)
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

            if (distance <= (attackRange + targetRadius))
            {
                animator.SetBool("Moving", false);
                animator.SetTrigger("Attack");
                FlipSprite();
                AttackTimer = 0;

                Invoke("FireBullet", attackWindupTime);
                Invoke("PlayAttackSound", attackSoundDelay);
            }
            else
            {
                // Out of range: the turret only retargets, since it has no movement step.
                TryToReTarget();
            }
        }

    }

    void FireBullet()
    {
        if (target != null && target.GetComponent<Unit>() != null)
        {
            Bullet bullet = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity).GetComponent<Bullet>();
            bullet.faction = faction;
            bullet.atk = currentAtk;
            bullet.antiArmour = antiArmour;
            bullet.parentUnit = this;
            bullet.stealHP = stealHealth;
            bullet.SetTargetPosition(target.position);
        }
    }
}

/*
 * Runs the enemy base. It is a Building whose Unit component holds its health, target and attack
 * timer. Each frame, Update handles hacking, then death, then shooting. StartBeingHacked adds
 * seconds to hackTime, and Update counts them down and calls EndBeingHacked at zero; while hacked,
 * fired bullets switch to the Army faction. At zero HP the base leaves the unit list and the game
 * is won, with gameEndDone guarding against repeats. A disabled base skips targeting but still
 * runs the death check.
 */
using UnityEngine;

public class EnemyBase : Building
{
    public GameObject bulletPrefab;
    public GameObject deathEffect;
    public bool gameEndDone;//游戏已进入结束过程
    public Transform firePoint1;
    public Transform firePoint2;
    public Transform firePoint3;
    public Transform firePoint4;
    [HideInInspector]
    public Unit unitScript;

    /// <summary>
    /// Seconds of hacking left; any value above zero means the base is hacked and the hack effect
    /// is shown.
    /// </summary>
    public float hackTime = 0;
    public GameObject hackEffect;


    protected override void BuildingSpecialAwake()
    {
        unitScript = GetComponent<Unit>();
    }

    protected override void BuildingSpecialStart()
    {
        hackTime = 0;
        // With whim 6 active the base starts at 5% of its current HP, e.g. 2000 becomes 100, and
        // the health bar is refreshed to match.
        if(StageManager.instance.CheckWhimActive(6))
        {
            unitScript.currentHP = unitScript.currentHP * 0.05f;
            unitScript.UpdateHealthBar();
        }
    }
    public void Update()
    {
        if(hackTime > 0)
        {
            hackEffect.SetActive(true);
            hackTime -= Time.deltaTime;
            if(hackTime <= 0)
            {
                EndBeingHacked();
            }
        }
        else
        {
            if(hackEffect.activeSelf)
            {
                hackEffect.SetActive(false);
            }
            
        }


        if(unitScript.currentHP <= 0  && gameEndDone == false)
        {
            UnitManager.instance.allUnitListIncludingBuildings.Remove(unitScript);
            transform.Find("Sprite").gameObject.SetActive(false);//建筑动画消失
            Instantiate(deathEffect, transform.position, Quaternion.identity);
            GameManager.Instance.GameEndSuccess();
            gameEndDone = true;
        }
        if(buildingState == BuildingState.Disable)
        {
            return;
        }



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
            // A shot needs the target within attack range plus the target's own radius (range 3
            // and radius 0.5 allow 3.5) and a full cooldown.
            if (distanceToTarget <= (unitScript.attackRange+targetRadius) && unitScript.AttackTimer >= unitScript.attackCooldown)
            {   
                unitScript.AttackTimer = 0f;//重置攻击时间
                FireBullet();
            }
            else
            {//间隔重选目标，以免锁定重型目标，攻击范围变化时的目标重选
                // Reached when ready to fire but out of range, so a ready base looks for a better
                // target instead of waiting on this one.
                if(unitScript.AttackTimer > unitScript.attackCooldown)
                {
                    unitScript.TryToReTarget();
                }
            }
        }
    }


    public void StartBeingHacked(int time)
    {
        // Clearing the target makes Update pick a new one after the find cooldown; repeated calls
        // add their time rather than replacing it.
        unitScript.target = null;
        hackTime += time;
        unitScript.isHacked = true;
        Debug.Log("开始骇入");
    }
    public void EndBeingHacked()
    {
        unitScript.target = null;
        hackTime = 0;
        if(unitScript.isHacked)
        {
            unitScript.isHacked = false;
        }
        // Ending the hack also hides the commander's hack timer display.
        CommanderManager.instance.hackTime.gameObject.SetActive(false);
        Debug.Log("结束骇入");
    }


    private void FireBullet()
    {
        // Range(0,5) yields 0 to 4, and both 0 and 1 use firePoint1, so it is picked twice as
        // often as each other point.
        int randomPoint = UnityEngine.Random.Range(0,5);
        Vector3 spwanPosition = firePoint1.position;
        if(randomPoint == 1)
        {
            spwanPosition = firePoint1.position;
        }
        if(randomPoint == 2)
        {
            spwanPosition = firePoint2.position;
        }
        if(randomPoint == 3)
        {
            spwanPosition = firePoint3.position;
        }
        if(randomPoint == 4)
        {
            spwanPosition = firePoint4.position;
        }
        // The target is checked again since it may have been destroyed since the range check.
        if(unitScript.target != null && unitScript.target.GetComponent<Unit>() != null)//检查目标是仍然激活
        {
            var bullet = Instantiate(bulletPrefab,spwanPosition, Quaternion.identity).GetComponent<Bullet>();
            bullet.faction = unitScript.faction;
            if(unitScript.isHacked)
            {
                bullet.faction = Faction.Army;
            }
            bullet.atk = unitScript.currentAtk;
            bullet.antiArmour = unitScript.antiArmour;
            bullet.parentUnit = unitScript;
            bullet.SetTargetPosition(unitScript.target.position);
        }
    }
}

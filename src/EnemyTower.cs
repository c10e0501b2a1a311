/*
 * Runs an enemy tower that shoots like the enemy base but pays out rewards when destroyed instead
 * of ending the game. Each frame Update counts down hacking, optionally pays passive gold, handles
 * death once through rewardDone, then finds targets and fires unless disabled. Death grants
 * relics, shows an alert, skips endless waves and triggers commander- and time-based extras.
 * StartBeingHacked and EndBeingHacked toggle the Unit's isHacked flag, which turns fired bullets
 * to the Army faction.
 */
using UnityEngine;

public class EnemyTower : Building
{
    public GameObject bulletPrefab;
    public GameObject deathEffect;
    public Transform firePoint;
    [HideInInspector]
    public Unit unitScript;
    /// <summary>
    /// Set on death so the reward block runs only once even though HP stays at or below zero on
    /// later frames.
    /// </summary>
    private bool rewardDone;

    public float hackTime = 0;
    /// <summary>
    /// Seconds accumulated toward the next relic 160 payout of 3 gold.
    /// </summary>
    public float checkTimer_Relic160 = 0;
    public GameObject hackEffect;

    protected override void BuildingSpecialAwake()
    {
        unitScript = GetComponent<Unit>();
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
        if(relicManager.CheckRelicActive(160))//每1s结算金币
        {
            checkTimer_Relic160 += Time.deltaTime;
            if(checkTimer_Relic160 >= 1)
            {
                // Reset to 0 rather than reduced by 1, so time past the second is dropped and at
                // most one payout happens per frame.
                checkTimer_Relic160 = 0;
                GoldManager.Instance.AddGold(3);
                ProduceNumberController.instance.SpawnProduceGoldNumber(3, transform.position);
            }
        }

        
        if(unitScript.currentHP <= 0 && rewardDone == false)
        {
            // One relic always, plus two more with whim 25, for three in total.
            LevelManager.instance.AddNewRelic();
            if(WhimManager.instance.CheckWhimActive(25))
                {
                    LevelManager.instance.AddNewRelic();
                    LevelManager.instance.AddNewRelic();
                }
            GameManager.Instance.ShowTowerAlert();

            UnitManager.instance.allUnitListIncludingBuildings.Remove(unitScript);
            rewardDone = true;
            Instantiate(deathEffect, transform.position, Quaternion.identity);
            
            // Endless stages skip two waves, clamped to the last one: with 10 waves and index 8
            // the index becomes 10, then 9.
            if(StageManager.instance.currentChosenStageID >= 301)//无尽模式敌塔额外提速
            {
                Debug.Log("波次+2");
                EnemySpawnerNew.instance.currentWaveIndex += 2;
                if (EnemySpawnerNew.instance.currentWaveIndex >= EnemySpawnerNew.instance.selectedWaves.Count)
                {
                    EnemySpawnerNew.instance.currentWaveIndex = EnemySpawnerNew.instance.selectedWaves.Count - 1;
                }
            }
            // Commander 21 gets three turrets, placed one unit left of, above and below the tower.
            if(CommanderManager.instance.currentCommander.id == 21)//死于炮塔
            {
                Vector3 position1 = transform.position;
                position1.x = position1.x - 1;
                Vector3 position2 = transform.position;
                position2.y = position2.y + 1;
                Vector3 position3 = transform.position;
                position3.y = position3.y - 1;
                UnitManager.instance.SpawnArmyUnit((CommanderManager.instance.currentCommander.GetComponent<Commander_21>()).turret,position1);
                UnitManager.instance.SpawnArmyUnit((CommanderManager.instance.currentCommander.GetComponent<Commander_21>()).turret,position2);
                UnitManager.instance.SpawnArmyUnit((CommanderManager.instance.currentCommander.GetComponent<Commander_21>()).turret,position3);
            }
            if(CommanderManager.instance.currentCommander.id == 10)
            {
                LevelManager.instance.LevelUp();
            }
            if(GameManager.Instance.gameTimer <= 120)//120秒击杀敌塔
            {
                AchievementManager.instance.AddAchievementProgress(8,1);
            }

        }

        // The death block runs before this check, so a disabled tower still grants its rewards.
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
            // Fires when the target is within attack range plus its radius and the cooldown is
            // full; otherwise a ready tower retargets.
            if (distanceToTarget <= (unitScript.attackRange+targetRadius) && unitScript.AttackTimer >= unitScript.attackCooldown)
            {   
                unitScript.AttackTimer = 0f;//重置攻击时间
                FireBullet();
            }
            else
            {//间隔重选目标，以免锁定重型目标，攻击范围变化时的目标重选
                if(unitScript.AttackTimer > unitScript.attackCooldown)
                {
                    unitScript.TryToReTarget();
                }
            }
        }
    }

    public void StartBeingHacked(int time)
    {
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
        Debug.Log("结束骇入");
    }

    private void FireBullet()
    {
        // With whim 8 the tower never fires, though Update has already reset AttackTimer, so each
        // cooldown passes unused.
        if(StageManager.instance.CheckWhimActive(8))//反抗军的哨所开关
        {
            return;
        }
        if(unitScript.target != null && unitScript.target.GetComponent<Unit>() != null)//检查目标是仍然激活
        {
            var bullet = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity).GetComponent<Bullet>();
            bullet.faction = unitScript.faction;
            if(unitScript.isHacked)
            {
                // Hacked towers fire Army-faction bullets.
                bullet.faction = Faction.Army;
            }
            bullet.atk = unitScript.currentAtk;
            bullet.antiArmour = unitScript.antiArmour;
            bullet.parentUnit = unitScript;
            bullet.SetTargetPosition(unitScript.target.position);
        }
    }
}

/*
 * Applies the modifiers listed in the current stage's whimID array, each looked up by number
 * through CheckWhimActive. Start hides the zero-speed button for whim 13. Update runs a batch of
 * one-off setup effects once, one unscaled second in. On every frame, each active periodic whim
 * then advances its own timer, acts when the timer crosses its interval and resets it to 0. Some
 * timers use scaled time and follow Time.timeScale, while others use unscaled time and ignore it.
 */
using System.Collections.Generic;
using UnityEngine;

public class WhimManager : MonoBehaviour
{
    /// <summary>
    /// Only the first instance becomes the singleton; later ones leave it unchanged.
    /// </summary>
    [HideInInspector] public static WhimManager instance { get; private set; }

    public StageManager stageManager;

    public GameObject environmentFireBall;
    public Transform minX;
    public Transform maxX;
    public Transform minY;
    public Transform maxY;

    public Unit blackDragon;
    public Transform BlackDragonSpawnPoint;

    public Unit duck2;
    public Unit duck3;
    public Unit duck4;
    public Unit duck5;
    public Transform duckSpawnPoint;

    /// <summary>
    /// Unscaled seconds since the first Update; the one-off batch runs when this first reaches 1,
    /// and beginEffectDone guards against a second run.
    /// </summary>
    private float realTimer;
    private bool beginEffectDone;
    /// <summary>
    /// Per-whim accumulators, each reset to 0 when its whim fires; a whim that is not active leaves
    /// its timer at 0.
    /// </summary>
    private float timer_11;
    private float timer_14;
    private float timer_26;
    private float timer_28;
    private float timer_32;
    private float timer_33;
    private float timer_39;
    private float timer_44;
    private float timer_47;
    private float timer_48;
    private float timer_49;
    public bool whim_21_done;
    /// <summary>
    /// Set when whim 28 triggers, so GameEndSuccess is called only once.
    /// </summary>
    public bool whim_28_done;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        realTimer = 0;
        beginEffectDone = false;
        if(CheckWhimActive(13))
        {
            GameManager.Instance.speed_0_Button.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Unscaled time, so the one-off delay still passes even when Time.timeScale is 0.
        realTimer += Time.unscaledDeltaTime;
        if(realTimer >= 1 && beginEffectDone == false)
        {
            beginEffectDone = true;
            if(CheckWhimActive(2))
            {
                CellManager.Instance.OpenCells(84);

            }
            if(CheckWhimActive(34))
            {
                LevelManager.instance.AddNewRelic();
                LevelManager.instance.AddNewRelic();
                LevelManager.instance.AddNewRelic();
                LevelManager.instance.AddNewRelic();
            }
            if(CheckWhimActive(38))
            {
                RelicManager.instance.ExecuteRelicEffect(RelicManager.instance.GetRelicById(11), true);
            }
            if(CheckWhimActive(41))
            {
                // Scaling to zero hides the commander skill object without deactivating it.
                CommanderManager.instance.skill.transform.localScale = Vector3.zero;
            }
            if(CheckWhimActive(43))
            {
                // Overrides both unit limits and sets alwaysShowArmyUnitCount, so
                // RemoveFromArmyList will not hide the army count label again.
                UnitManager.instance.armyUnitLimit = 100;
                UnitManager.instance.enemyUnitLimit = 100;
                UnitManager.instance.unitCountText.gameObject.SetActive(true);
                UnitManager.instance.alwaysShowArmyUnitCount = true;
                UnitManager.instance.enemyCountText.gameObject.SetActive(true);
            }
        }

        // Update执行的内容
        if(CheckWhimActive(11))
        {
            Whim_11_Update();
        }
        if(CheckWhimActive(14))
        {
            Whim_14_Update();
        }
        if(CheckWhimActive(26))
        {
            Whim_26_Update();
        }
        if(CheckWhimActive(28))
        {
            Whim_28_Update();
        }
        if(CheckWhimActive(32))
        {
            Whim_32_Update();
        }
        if(CheckWhimActive(33))
        {
            Whim_33_Update();
        }
        if(CheckWhimActive(39))
        {
            Whim_39_Update();
        }
        if(CheckWhimActive(44))
        {
            Whim_44_Update();
        }
        if(CheckWhimActive(47))
        {
            Whim_47_Update();
        }
        if(CheckWhimActive(48))
        {
            Whim_48_Update();
        }
        if(CheckWhimActive(49))
        {
            Whim_49_Update();
        }
    }

    /// <summary>
    /// Linear scan of the stage's whimID list, run for each of the eleven periodic whims on every
    /// frame. A duplicated ID acts like a single one, and an empty list makes every check false.
    /// </summary>
    public bool CheckWhimActive(int id)
    {
        foreach(var currentId in stageManager.currentChosenStage.whimID)
        {
            if(currentId == id)
            {
                return true;
            }
        };
        return false;
    }

    private void Whim_11_Update()
    {
        // Every 10 scaled seconds, a fireball spawns at a random x and y inside the rectangle
        // spanned by the four marker transforms, at minX's depth.
        timer_11 += Time.deltaTime;
        if(timer_11 >= 10.0f)
        {
            timer_11 = 0;
            float randomX = Random.Range(minX.position.x, maxX.position.x);
            float randomY = Random.Range(minY.position.y, maxY.position.y);
            float z = minX.position.z;
            Vector3 spawnPoint = new Vector3(randomX, randomY, z);
            Instantiate(environmentFireBall, spawnPoint, Quaternion.identity);
        }
    }

    private void Whim_14_Update()
    {
        // Every 5 unscaled seconds, units whose unitLifeTime has reached 100 die. Army luggage is
        // spared, units at 0 HP are skipped, and list copies keep the loop intact if deaths change
        // the lists.
        timer_14 += Time.unscaledDeltaTime;
        if(timer_14 >= 5)
        {
            timer_14 = 0;
            float lifeTimeThreshold = 100;
            foreach(Unit unit in new List<Unit>(UnitManager.instance.armyUnitList))
            {
                if(unit == null) continue;

                if(!unit.isLuggage && unit.unitLifeTime >= lifeTimeThreshold && unit.currentHP > 0)
                {
                    unit.Die();
                }
            }

            foreach(Unit unit in new List<Unit>(UnitManager.instance.enemyUnitList))
            {
                if(unit == null) continue;

                if(unit.unitLifeTime >= lifeTimeThreshold && unit.currentHP > 0)
                {
                    unit.Die();
                }
            }
        }
    }

    private void Whim_26_Update()
    {
        // Every 5 seconds, each living army unit that is not luggage and each living enemy is set
        // to 1 max and current HP. Units spawned since the last tick keep their full HP until the
        // next one.
        timer_26 += Time.deltaTime;
        if(timer_26 >= 5)
        {
            timer_26 = 0;
            foreach(var unit in UnitManager.instance.armyUnitList)
            {
                if(unit.currentHP > 0 && !unit.isLuggage)
                {
                    unit.maxHP = 1;
                    unit.currentHP = 1;
                }
            }
            foreach(var unit in UnitManager.instance.enemyUnitList)
            {
                if(unit.currentHP > 0)
                {
                    unit.maxHP = 1;
                    unit.currentHP = 1;
                }
            }
        }
    }

    private void Whim_28_Update()
    {
        // Checks once per unscaled second; reaching 50000 gold ends the stage as a win.
        timer_28 += Time.unscaledDeltaTime;
        if(timer_28 >= 1)
        {
            timer_28 = 0;
            if(whim_28_done == false)
            {
                if(GoldManager.Instance.currentGold >= 50000)
                {
                    whim_28_done = true;
                    GameManager.Instance.GameEndSuccess();
                }
            }
        }
    }

    private void Whim_32_Update()
    {
        timer_32 += Time.deltaTime;
        if(timer_32 >= 1f)
        {
            timer_32 = 0;
            // Takes 1% of current gold every scaled second, so 5000 gold loses 50.
            GoldManager.Instance.SubGold(GoldManager.Instance.currentGold / 100, false);
        }
    }

    private void Whim_33_Update()
    {
        timer_33 += Time.deltaTime;
        if(timer_33 >= 10.0f)
        {
            timer_33 = 0;

            foreach(Unit unit in new List<Unit>(UnitManager.instance.armyUnitList))
            {
                if(unit == null) continue;

                if(!unit.isLuggage && unit.currentHP > 0)
                {
                    // Every 10 seconds, each living unit loses a tenth of its max HP, with a floor
                    // of 1: a unit with 250 max HP takes 25, and one with 5 max HP takes 1.
                    float damage = unit.maxHP / 10f;
                    if(damage < 1)
                    {
                        damage = 1;
                    }
                    unit.TakeDamage(damage, true, true, false);
                }
            }

            foreach(Unit unit in new List<Unit>(UnitManager.instance.enemyUnitList))
            {
                if(unit == null) continue;

                if(unit.currentHP > 0)
                {
                    float damage = unit.maxHP / 10f;
                    if(damage < 1)
                    {
                        damage = 1;
                    }
                    unit.TakeDamage(damage, true, true, false);
                }
            }
        }
    }

    private void Whim_39_Update()
    {
        // Once per second, if every army unit that has a nameKey shares the same one, gold grows
        // by 0.5%, rounded. 3000 gold gives 15, but 100 gold gives 0.5, which RoundToInt rounds to
        // 0. An empty army has no names and earns nothing.
        timer_39 += Time.deltaTime;
        if(timer_39 >= 1.0f)
        {
            timer_39 = 0;

            // 检查是否只有一种建筑
            var armyUnits = UnitManager.instance.armyUnitList;
            HashSet<string> uniqueNames = new HashSet<string>();
            foreach (var unit in armyUnits)
            {
                if (unit != null && !string.IsNullOrEmpty(unit.nameKey))
                {
                    uniqueNames.Add(unit.nameKey);
                }
            }

            bool onlyOneNameKey = uniqueNames.Count == 1;
            if(onlyOneNameKey)
            {
                GoldManager.Instance.AddGold(Mathf.RoundToInt(GoldManager.Instance.currentGold * 0.005f), true);
            }
        }
    }

    private void Whim_44_Update()
    {
        // Every 30 seconds, when both sides have units, the larger side loses random units down to
        // the smaller side's count. 50 army units against 30 enemies kills 20 army units, equal
        // counts kill nothing, and an empty side skips the check.
        timer_44 += Time.deltaTime;
        if(timer_44 >= 30.0f)
        {
            timer_44 = 0;

            int diff = 0;
            if((UnitManager.instance.armyUnitList.Count > 0) && (UnitManager.instance.enemyUnitList.Count > 0))
            {
                if(UnitManager.instance.armyUnitList.Count > UnitManager.instance.enemyUnitList.Count)
                {
                    diff = UnitManager.instance.armyUnitList.Count - UnitManager.instance.enemyUnitList.Count ;
                    UnitManager.instance.KillRandomArmy(diff);
                }
                else
                {
                    diff = UnitManager.instance.enemyUnitList.Count - UnitManager.instance.armyUnitList.Count ;
                    if(diff > 0)
                    {
                        UnitManager.instance.KillRandomEnemy(diff);
                    }
                }
            }
        }
    }

    private void Whim_47_Update()
    {
        timer_47 += Time.deltaTime;
        if(timer_47 >= 5.0f)
        {
            timer_47 = 0;
            // Every 5 seconds, every army and enemy unit gains 1 attack, luggage included and with
            // no cap, so the gain keeps growing the longer a unit stays on the field.
            foreach(var unit in UnitManager.instance.armyUnitList)
            {
                unit.currentAtk += 1;
            }
            foreach(var unit in UnitManager.instance.enemyUnitList)
            {
                unit.currentAtk += 1;
            }
        }
    }

    private void Whim_48_Update()
    {
        timer_48 += Time.deltaTime;
        if(timer_48 >= 20.0f)
        {
            timer_48 = 0;
            // 获取我方单位列表中所有不同的建筑种类数量
            var armyUnits = UnitManager.instance.armyUnitList;
            // Deals 50 damage per distinct army nameKey to the enemy base every 20 seconds, so 4
            // kinds deal 200; nothing happens when no enemy base is set.
            int uniqueUnitCount = 0;
            HashSet<string> uniqueNames = new HashSet<string>();
            foreach (var unit in armyUnits)
            {
                if (unit != null && !string.IsNullOrEmpty(unit.nameKey))
                {
                    uniqueNames.Add(unit.nameKey);
                }
            }
            uniqueUnitCount = uniqueNames.Count;

            // 获取场景中标记为敌方基地的 Unit
            Unit enemyBase = GameManager.Instance.enemyBase;
            if (enemyBase != null)
            {
                enemyBase.TakeDamage(uniqueUnitCount * 50, true, true, false);
            }
        }
    }

    void Whim_49_Update()
    {
        timer_49 += Time.deltaTime;
        if(timer_49 >= 20.0f)
        {
            timer_49 = 0;
            // Every 20 seconds, pays 100 gold per available relic choice, so 3 choices give 300
            // and zero choices give nothing.
            int relicAmount = LevelManager.instance.relicChooseAvailableTimes;
            GoldManager.Instance.AddGold(100 * relicAmount, true);
        }
    }
}

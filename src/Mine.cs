/*
 * Capture point whose ownership depends on which units stand inside its 2D collider and which,
 * while held, periodically grants the rewards of its enabled type flags. Every checkStatusTime
 * seconds it rebuilds the friendly and enemy sets from an overlap query and then decides capture
 * or loss; the trigger enter and exit handlers update the same sets between checks. While
 * controlled, produceTimer fills progressBar from 0 to 1 and each full cycle calls MineProduce.
 * With relic 154 active it also heals Army units inside by half their max HP once per second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mine : MonoBehaviour
{
    // 玩家控制标志
    public bool isControlledByPlayer;
    // 刷新状态的计时器
    private float checkTimer;

    /// <summary>
    /// Separate one-second timer for the relic 154 healing pulse.
    /// </summary>
    private float checkTimer_Relic;

    //矿的类型
    public bool isMine;

    public bool isSpring;

    public bool isMarket;

    public bool isDragon;

    public bool isCrystal;

    /// <summary>
    /// Candidate buildings for the market reward, one list per commander race 1, 2 and 3.
    /// </summary>
    public List<Building> commonBuildings_Human;
    public List<Building> commonBuildings_Demon;
    public List<Building> commonBuildings_Dwalf;

    public Unit Dragon;

    
    
    // 当前区域内的友军和敌军
    public HashSet<GameObject> friendlyUnits = new HashSet<GameObject>();
    public HashSet<GameObject> enemyUnits = new HashSet<GameObject>();


    public GameObject blue;

    public GameObject grey;

    public GameObject occupyFloat;

    public GameObject lostFloat;

    public Transform floatNumberPos;

    // 刷新检查的时间间隔
    public float checkStatusTime = 1f;

    //生产
    private float produceTimer;
    public float produceTime;
    public int produceGold;

    public Slider progressBar;

    private Collider2D zoneCollider;

    public RelicManager relicManager;

    void Start()
    {
        relicManager = RelicManager.instance;
        // The mastery bonus is added to the gold per cycle once, at Start.
        produceGold += MasteryManager.instance.GetActiveBasicMasteryEffect(13);
        produceTimer = 0;
        progressBar.maxValue = 1;
        occupyFloat.SetActive(false);
        lostFloat.SetActive(false);

        // The overlap queries in Update rely on this collider.
        zoneCollider = GetComponent<Collider2D>();
        if (zoneCollider == null)
        {
            Debug.LogError("Mine 没有 Collider2D 组件！");
        }

    }

    // Update is called once per frame
    void Update()
    {
        // 刷新矿点的状态
        checkTimer += Time.deltaTime;
        // The timer is reset to 0 rather than reduced, so the overshoot past checkStatusTime is
        // dropped.
        if (checkTimer >= checkStatusTime)
        {
            // Refreshing first lets the status check act on the current occupants rather than sets
            // built from earlier events.
            RefreshUnitsInZone();
            CheckMineStatus();
            checkTimer = 0;
        }


        if (isControlledByPlayer)
        {
            produceTimer += Time.deltaTime;
            // The bar shows the fraction of the cycle done, e.g. produceTime 5 and produceTimer 2
            // give 0.4.
            progressBar.value = produceTimer / produceTime;
            if (produceTimer >= produceTime)
            {
                //重置一次生产计时器
                produceTimer = 0;
                MineProduce();
            }
        }

        // Healing runs whether or not the player controls the point.
        if (relicManager.CheckRelicActive(154))
        {
            checkTimer_Relic += Time.deltaTime;
            if (checkTimer_Relic >= 1)
            {
                checkTimer_Relic = 0;
                List<Collider2D> enteredObjects = new List<Collider2D>();
                ContactFilter2D filter = new ContactFilter2D();
                filter.NoFilter();
                zoneCollider.OverlapCollider(filter, enteredObjects);
                foreach (Collider2D enteredObject in enteredObjects)
                {
                    Unit unit = enteredObject.GetComponent<Unit>();
                    // Dead units are skipped, so the pulse does not heal units at zero HP.
                    if (unit != null && unit.faction == Faction.Army&&unit.currentHP>0)
                    {
                        unit.RecoverHP(Mathf.RoundToInt(unit.maxHP / 2), true);
                    }
                }
            }
        }
    }

    private void RefreshUnitsInZone()
    {
        // Clearing before the query drops units that left without an exit event; the HashSet keeps
        // a GameObject with several colliders from counting twice.
        friendlyUnits.Clear();
        enemyUnits.Clear();

        List<Collider2D> enteredObjects = new List<Collider2D>();
        ContactFilter2D filter = new ContactFilter2D();
        filter.NoFilter(); // 不过滤任何特定层级

        // 使用自定义代码来查找区域内的单位
        zoneCollider.OverlapCollider(filter, enteredObjects);
        foreach (Collider2D enteredObject in enteredObjects)
        {
            Unit unit = enteredObject.GetComponent<Unit>();
            if (unit != null)
            {
                if (unit.faction == Faction.Army)
                {
                    friendlyUnits.Add(enteredObject.gameObject);
                }
                else
                {
                    enemyUnits.Add(enteredObject.gameObject);
                }
            }
        }
    }

    void MineProduce()
    {
        // The flags are checked independently, so a point with several flags set grants every
        // matching reward each cycle.
        if (isMine)        
        {
            GoldManager.Instance.AddGold(produceGold    );
            ProduceNumberController.instance.SpawnProduceGoldNumber(produceGold, floatNumberPos.position);
        }

        if (isSpring)
        {
            // A spring opens one cell per cycle.
            CellManager.Instance.OpenCells(1);
        }

        if(isMarket)
        {
            List<Building> commonBuildings = new List<Building>();

            // A race other than 1, 2 or 3 leaves the list empty, so the market grants nothing.
            int race = CommanderManager.instance.currentCommander.race;
            if (race == 1)
            {
                commonBuildings = commonBuildings_Human;
            }
            if (race == 2)
            {
                commonBuildings = commonBuildings_Demon;
            }
            if (race == 3)
            {
                commonBuildings = commonBuildings_Dwalf;
            }




            List<Building> buildingList = CardShopManager.instance.buildingList;

            List<Building> availableBuildings = new List<Building>();

            foreach (Building building in commonBuildings)
            {
                bool found = false;
                // Buildings are compared by nameKey against the shop's list.
                foreach (Building shopBuilding in buildingList)
                {
                    if (building.nameKey == shopBuilding.nameKey)
                    {
                        found = true;
                        break;
                    }
                }
                if (found == false)
                {
                    availableBuildings.Add(building);
                }
            }

            // Nothing is granted when the player already owns every common building of the race;
            // the point's other flags still give their rewards.
            if (availableBuildings.Count != 0)
            {
                int i = Random.Range(0, availableBuildings.Count);
                Building selectedBuilding = availableBuildings[i];

                if (selectedBuilding != null)
                {
                    RewardCardManager.Instance.AddRewardBuilding(selectedBuilding);
                }
            }
        }


        if (isDragon)
        {
            // The dragon is spawned once and the point is then deactivated, which stops further
            // cycles; the crystal check below still runs in this same call.
            UnitManager.instance.SpawnArmyUnit(Dragon,transform.position);
            //地图上生成一只龙
            gameObject.SetActive(false);
        }

        if (isCrystal)
        {
            // A crystal grants a new relic each cycle.
            LevelManager.instance.AddNewRelic();
        }

    }

    // 单位进入区域时调用
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Enter and exit keep the sets current between the periodic rebuilds.
        Unit unit = collision.GetComponent<Unit>();
        if (unit != null)
        {
            if (unit.faction == Faction.Army)
            {
                friendlyUnits.Add(collision.gameObject);
            }
            else
            {
                enemyUnits.Add(collision.gameObject);
            }
        }
    }

    // 单位退出区域时调用
    void OnTriggerExit2D(Collider2D collision)
    {
        Unit unit = collision.GetComponent<Unit>();
        if (unit != null)
        {
            if (unit.faction == Faction.Army)
            {
                friendlyUnits.Remove(collision.gameObject);
            }
            else
            {
                enemyUnits.Remove(collision.gameObject);
            }
        }
    }

    // 定期刷新矿点状态
    void CheckMineStatus()
    {
        // Loss needs any enemy while capture needs friends and no enemies, e.g. 3 friends and 1
        // enemy takes a held point away but leaves a neutral point neutral.
        if (isControlledByPlayer)
        {
            // 如果矿点被控制，检查是否丢失
            if (enemyUnits.Count > 0)
            {
                LoseControl();
            }
        }
        else
        {
            // 如果矿点未被控制，检查是否被占领
            if (friendlyUnits.Count > 0 && enemyUnits.Count == 0)
            {
                TurnToOccupied();
            }
        }
    }

    // 矿点被玩家占领
    public void TurnToOccupied()
    {
        // produceTimer is not reset here, so a recaptured point continues from the progress it
        // had.
        isControlledByPlayer = true;
        occupyFloat.SetActive(true);
        lostFloat.SetActive(false);
        blue.SetActive(true);
        grey.SetActive(false);
        // 显示生产进度条
        progressBar.gameObject.SetActive(true);
    }

    // 矿点被敌人占领，玩家丧失控制
    public void LoseControl()
    {
        // With relic 25 active the point cannot be lost, and every status check while enemies are
        // present returns here.
        if (RelicManager.instance.CheckRelicActive(25))
        {
            return;
        }
        isControlledByPlayer = false;
        occupyFloat.SetActive(false);
        lostFloat.SetActive(true);
        blue.SetActive(false);
        grey.SetActive(true);
    }
}

/*
 * Keeps the registry of live units in three lists: army, enemy, and a combined list that both
 * AddToArmyList and AddToEnemyList feed. Spawn methods stop at the per-side limit, move a point
 * that is not walkable to the nearest walkable one within 100, instantiate the unit, set its
 * faction and register it. Army registration also drives the unit-limit alert and the count label,
 * and removal hides them again with a wider margin. Start raises the public bonus fields from
 * mastery effects, and the kill, revive, summon and temptation helpers build on the same spawn,
 * add and remove methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class UnitManager : MonoBehaviour
{
    [HideInInspector] public static UnitManager instance { get; private set; }
    public NavMeshManager navMeshManager;
    public PortalManager portalManager;

    /// <summary>
    /// Each add method appends here as well as to its side list, and each remove method takes the
    /// unit out of both, so this list stays the union of the two.
    /// </summary>
    public List<Unit> allUnitListIncludingBuildings = new List<Unit>();
    public List<Unit> armyUnitList = new List<Unit>();
    public List<Unit> enemyUnitList = new List<Unit>();
    /// <summary>
    /// A spawn or revive is dropped once the side's list count reaches its limit; whim 43 in
    /// WhimManager sets both limits to 100.
    /// </summary>
    public int armyUnitLimit;
    public int enemyUnitLimit;

    public GameObject unitLimitText;
    public TextMeshProUGUI unitCountText;
    public TextMeshProUGUI enemyCountText;
    [HideInInspector] public float atkBonus = 0;
    [HideInInspector] public float hpBonus = 0;
    [HideInInspector] public float moveSpeedBonus;
    [HideInInspector] public float armourBonus;
    [HideInInspector] public float atkBonus_Range = 0;
    [HideInInspector] public float hpBonus_Range = 0;
    [HideInInspector] public float hpBonus_Melee = 0;
    [HideInInspector] public float atkBonus_Melee = 0;
    [HideInInspector] public float moveSpeedBonus_Melee;
    [HideInInspector] public float armourBonus_Melee;      // 护甲等级
    [HideInInspector] public float atkBonus_Enemy;      // 玩家对敌人的伤害倍率
    public CommanderManager commanderManager;
    public AchievementManager achievementManager;
    [Header("各种特殊处理")]
    public Unit skeleton;
    public Unit hand;
    public Unit skeletonChampion;
    public Unit ent;
    public Unit duck;
    /// <summary>
    /// Hidden clone used as the revive template; RecordLastDeadUnit replaces it and Revive copies
    /// it.
    /// </summary>
    public Unit lastDeadUnit;
    public Unit lastDeadUnitPosition;
    public GameObject temptationEffect;            // 被诱惑的emoji
    public float temptationRate_basic; //基础原版概率
    /// <summary>
    /// Percent chance that TemptUnit rolls against; Awake starts it at temptationRate_basic.
    /// </summary>
    [HideInInspector] public float temptationRate_current; //当前百分比概率

    public Unit dog;

    [HideInInspector] public int dogHPBonus = 0;       // 犬族饲养员额外bonus
    [HideInInspector] public bool alwaysShowArmyUnitCount = false;       // 矮人大锤显示人数
    [HideInInspector] public bool hasUnitHPmoreThan10000 = false;
    [HideInInspector] public bool hasUsedGroundUnit = false;


    /// <summary>
    /// Last Awake wins the singleton. It zeroes only some of the bonus fields: moveSpeed, armour,
    /// atkBonus_Melee and hpBonus_Range keep their prior values.
    /// </summary>
    void Awake()
    {
        instance = this;
        atkBonus = 0;
        atkBonus_Range = 0;
        hpBonus = 0;
        hpBonus_Melee = 0;
        temptationRate_current = temptationRate_basic;
        dogHPBonus = 0;
    }
    void Start()
    {
        // Mastery effects 8 to 11 are percentages, so an effect of 15 adds 0.15. Start runs after
        // every Awake, so the increase lands on the values Awake has just zeroed.
        atkBonus_Melee += MasteryManager.instance.GetActiveBasicMasteryEffect(8) * 0.01f;
        hpBonus_Melee += MasteryManager.instance.GetActiveBasicMasteryEffect(9) * 0.01f;
        atkBonus_Range += MasteryManager.instance.GetActiveBasicMasteryEffect(10) * 0.01f;
        hpBonus_Range += MasteryManager.instance.GetActiveBasicMasteryEffect(11) * 0.01f;
    }
    void Update()
    {
        // Labels refresh every frame, but only while they are shown; AddToArmyList and
        // RemoveFromArmyList switch the army label on and off.
        if(unitCountText.gameObject.activeSelf)
        {
            unitCountText.text = LanguageDynamic.CombineText("Main_UnitLimit") + " " + armyUnitList.Count.ToString() + "/" + armyUnitLimit.ToString();
        }

        if(enemyCountText.gameObject.activeSelf)
        {
            enemyCountText.text = LanguageDynamic.CombineText("Main_EnemyLimit")  + " " + enemyUnitList.Count.ToString() + "/" + enemyUnitLimit.ToString();
        }

        // As long as the flag stays set, achievement 15 receives progress on every frame.
        if(hasUnitHPmoreThan10000)
        {
            achievementManager.AddAchievementProgress(15);
        }
    }

    // 生成方法
    public void SpawnArmyUnit(Unit customUnit, Vector3 spawnPoint)
    {
        // The list is counted as it stands, so with a limit of 200 and 200 units the spawn is
        // dropped without notice.
        if (armyUnitList.Count >= armyUnitLimit)   // 超过上限
            return;
        if(!navMeshManager.IsPositionWalkable(spawnPoint))
        {
            spawnPoint = navMeshManager.FindNearestWalkablePoint(spawnPoint, 100f);
        }

        if (customUnit != null)
        {
            Unit newUnit = Instantiate(customUnit, spawnPoint, Quaternion.identity);
            newUnit.target = null;
            // UnitInitialize applies SetAttributeBonus. SpawnArmyUnitWithoutBonus skips that call
            // and adds FlashWhite instead.
            UnitInitialize(newUnit);
        }
    }

    public void SpawnArmyUnitWithoutBonus(Unit customUnit, Vector3 spawnPoint)
    {
        if (armyUnitList.Count >= armyUnitLimit)   // 超过上限
            return;
        if(!navMeshManager.IsPositionWalkable(spawnPoint))
        {
            spawnPoint = navMeshManager.FindNearestWalkablePoint(spawnPoint, 100f);
        }

        if (customUnit != null)
        {
            Unit newUnit = Instantiate(customUnit, spawnPoint, Quaternion.identity);
            newUnit.target = null;
            newUnit.SetFactionArmy();
            AddToArmyList(newUnit);
            newUnit.FlashWhite();
        }
    }

    public void SpawnEnemyUnit(Unit customUnit, Vector3 spawnPoint)
    {
        if (enemyUnitList.Count >= enemyUnitLimit)   // 超过上限
            return;
        if(!navMeshManager.IsPositionWalkable(spawnPoint))
        {
            spawnPoint = navMeshManager.FindNearestWalkablePoint(spawnPoint, 100f);
        }

        if (customUnit != null)
        {
            // Enemy spawns keep the prefab's target and get no bonus call.
            Unit newUnit = Instantiate(customUnit, spawnPoint, Quaternion.identity);
            newUnit.SetFactionEnemy();
            instance.AddToEnemyList(newUnit);
        }
    }



    // 初始化单位
    public void UnitInitialize(Unit unit)
    {
        unit.SetFactionArmy();

        // 设置属性加成
        unit.SetAttributeBonus();
    
        unit.target = null;

        AddToArmyList(unit);
    }

    public void AddToArmyList(Unit unit)
    {
        armyUnitList.Add(unit);
        allUnitListIncludingBuildings.Add(unit);

        // The alert shows from limit minus 3, so a limit of 200 shows it at 197 units. Each add at
        // or above that count rebuilds the text and gives achievement 14 progress.
        if(armyUnitList.Count >= (armyUnitLimit - 3))
        {
            unitLimitText.SetActive(true);
            unitLimitText.GetComponent<TextMeshProUGUI>().text = LanguageDynamic.CombineText("Main_UnitLimit_Alert", armyUnitLimit);
            achievementManager.AddAchievementProgress(14);
        }
        // The count label is forced on at 400 units, under commander 15, or when
        // alwaysShowArmyUnitCount is set.
        if(armyUnitList.Count >= 400 || commanderManager.currentCommander.id == 15 || alwaysShowArmyUnitCount)
        {
            unitCountText.gameObject.SetActive(true);
        }

        // 是否已经使用了非飞行生物
        if(!unit.fly)
        {
            hasUsedGroundUnit = true;
        }
    }
    public void AddToEnemyList(Unit unit)
    {
        enemyUnitList.Add(unit);
        allUnitListIncludingBuildings.Add(unit);
    }

    public void RemoveFromArmyList(Unit unit)
    {
        armyUnitList.Remove(unit);
        allUnitListIncludingBuildings.Remove(unit);

        // The hide threshold is limit minus 30, wider than the show threshold. With a limit of
        // 200, the alert appears at 197 and stays until the count drops below 170.
        if(armyUnitList.Count < (armyUnitLimit - 30))
        {
            unitLimitText.SetActive(false);
        }
        // Exact negation of the show condition in AddToArmyList; when one changes, the other must
        // change with it.
        if(armyUnitList.Count < 400 && commanderManager.currentCommander.id != 15 && !alwaysShowArmyUnitCount)
        {
            unitCountText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only one clone exists at a time: the previous one is destroyed first. Instantiate copies the
    /// unit's state at the moment of the call, and the clone is kept inactive so it does not act in
    /// the scene.
    /// </summary>
    public void RecordLastDeadUnit(Unit inputUnit)
    {
        if (lastDeadUnit != null)
        {
            Destroy(lastDeadUnit.gameObject); 
            lastDeadUnit = null;
        }

        Unit newDeadUnit = Instantiate(inputUnit);

        newDeadUnit.gameObject.SetActive(false);

        lastDeadUnit = newDeadUnit;
        lastDeadUnit.name = "LastDeadUnit";
    }

    /// <summary>
    /// default(Vector3) is the origin, so a request to revive at exactly (0,0,0) counts as no
    /// position and uses the template's own position.
    /// </summary>
    public void Revive(Vector3 position = default(Vector3))
    {
        if (lastDeadUnit != null)
        {
            Vector3 spawnpoint;
            if(position != default)
            {
                spawnpoint = position;
            }
            else
            {
                spawnpoint = lastDeadUnit.transform.position;
            }
            // The limit check happens before any spawn. The template is not cleared, so the same
            // unit can be revived again later.
            if(armyUnitList.Count >= armyUnitLimit)   // 超过上限
                return;
            if(!navMeshManager.IsPositionWalkable(spawnpoint))
            {
                spawnpoint = navMeshManager.FindNearestWalkablePoint(spawnpoint, 100f);
            }

            Unit newUnit = Instantiate(lastDeadUnit, spawnpoint, Quaternion.identity);
            
            // The clone inherits the template's inactive state, so it must be switched on here.
            newUnit.gameObject.SetActive(true);

            newUnit.target = null;

            AddToArmyList(newUnit);
            newUnit.FlashWhite();
        }
    }

    public void RemoveFromEnemyList(Unit unit)
    {
        enemyUnitList.Remove(unit);
        allUnitListIncludingBuildings.Remove(unit);
    }

    public void KillAllArmy() 
    {
        // Loops over a copy so that any change to armyUnitList during Die cannot break the loop;
        // luggage units are spared.
        foreach (var unit in new List<Unit>(armyUnitList))
        {
            if (!unit.isLuggage)
            {
                unit.Die();
            }
        }
    }

    public void KillAllEnemy() 
    {
        foreach (var unit in new List<Unit>(enemyUnitList))
        {
            unit.Die();
        }
    }

    /// <summary>
    /// number is clamped to the list size, so asking for 10 with 4 enemies kills 4, and the next
    /// check then always passes. Each pick is removed before the next draw, so no unit is picked
    /// twice, and every Die call waits until selection is done.
    /// </summary>
    public void KillRandomEnemy(int number)
    {
        if(enemyUnitList.Count < number)
        {
            number = enemyUnitList.Count;
        }
        if(enemyUnitList.Count >= number)
        {
            List<Unit> killList = new List<Unit>();
            for (int i = 0; i < number; i++)
            {
                int randomIndex = UnityEngine.Random.Range(0, enemyUnitList.Count);
                Unit selectedUnit = enemyUnitList[randomIndex];
                RemoveFromEnemyList(selectedUnit);
                killList.Add(selectedUnit);
            }

            foreach(Unit unit in killList)
            {
                unit.Die();
            }
        }
    }

    /// <summary>
    /// Same as KillRandomEnemy, but removal goes through RemoveFromArmyList, so the limit alert and
    /// the count label update after each pick.
    /// </summary>
    public void KillRandomArmy(int number)
    {
        if(armyUnitList.Count < number)
        {
            number = armyUnitList.Count;
        }
        if(armyUnitList.Count >= number)
        {
            List<Unit> killList = new List<Unit>();
            for (int i = 0; i < number; i++)
            {
                int randomIndex = UnityEngine.Random.Range(0, armyUnitList.Count);
                Unit selectedUnit = armyUnitList[randomIndex];
                RemoveFromArmyList(selectedUnit);
                killList.Add(selectedUnit);
            }

            foreach(Unit unit in killList)
            {
                unit.Die();
            }
        }
    }

    /// <summary>
    /// Counts distinct nameKey values, so ten units of one kind count as 1, and a null nameKey
    /// counts as one more kind.
    /// </summary>
    public int CalculateDifferentArmyUnitCount()
    {
        HashSet<string> differentUnitSet = new HashSet<string>();
        foreach (var unit in armyUnitList)
        {
            differentUnitSet.Add(unit.nameKey);
        }
        Debug.Log("不同建筑种类" + differentUnitSet.Count);
        return differentUnitSet.Count;
    }

    public void Commander4_SummonSkeleton(Vector3 positon)
    {
        if(skeleton != null)
        {
            SpawnArmyUnit(skeleton, positon);
        }
    }

    /// <summary>
    /// HP grows by 30 per kill after UnitInitialize, and this summon does not check armyUnitLimit.
    /// From 600 max HP the scale is maxHP/600, capped at 3: 300 base HP plus 20 kills gives 900 HP
    /// and a scale of 1.5, while below 600 the prefab's scale stays.
    /// </summary>
    public void Commander4_SummonChampion(Vector3 position, int killCount)
    {
        if(!NavMeshManager.instance.IsPositionWalkable(position))
        {
            position = NavMeshManager.instance.FindNearestWalkablePoint(position, 100f);
        }
        if(skeletonChampion != null)
        {
            Unit NewUnit = Instantiate(skeletonChampion, position, Quaternion.identity);
            UnitInitialize(NewUnit);
            NewUnit.maxHP += killCount * 30; 
            NewUnit.currentHP += killCount * 30;

            if(NewUnit.maxHP >= 600)
            {
               float scale =  NewUnit.maxHP / 600;
               if(scale >= 3)
               {
                   scale = 3;
               }
               NewUnit.gameObject.transform.localScale = Vector3.one * scale;
            }
        }
    }

    /// <summary>
    /// Adds a flat addHP to both max and current HP after UnitInitialize; like the champion, it
    /// does not check armyUnitLimit.
    /// </summary>
    public void Commander5_SummonEnt(Vector3 position, float addHP)
    {
        if(!NavMeshManager.instance.IsPositionWalkable(position))
        {
            position = NavMeshManager.instance.FindNearestWalkablePoint(position, 100f);
        }
        if(ent != null)
        {
            Unit NewUnit = Instantiate(ent, position, Quaternion.identity);
            UnitInitialize(NewUnit);
            NewUnit.maxHP += addHP; 
            NewUnit.currentHP += addHP;
        }
    }

    public void TemptUnit(Unit unit)
    {
        // Range(0, 100) yields 0–99 and the test is <, so a rate of 10 succeeds 10 times in 100.
        if(UnityEngine.Random.Range(0, 100) < temptationRate_current)
        {
            // On success, SpawnArmyUnit places an army copy of the unit at its position, subject
            // to the army limit. The original then takes damage equal to its current HP and is
            // destroyed.
            SpawnArmyUnit(unit, unit.transform.position);
            Instantiate(temptationEffect, unit.transform.position, Quaternion.identity);
            unit.TakeDamage(unit.currentHP, false, false, false);
            Destroy(unit.gameObject);
        }
        else
        {
            // 魂冲
            foreach(Building building in BuildingManager.instance.buildingList)
            {
                // On a failed roll, every building that has a Commander_12_Pool component gains
                // that pool's addSoul amount.
                Commander_12_Pool pool = building.GetComponent<Commander_12_Pool>();
                if(pool != null)
                {
                    pool.AddSoul(pool.addSoul, true);
                }
            }
        }
    }
}

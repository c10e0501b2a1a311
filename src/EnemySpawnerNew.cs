/*
 * Reads enemy groups from a CSV resource, picks one group for the stage, and spawns its waves in
 * turn on a timer. Start loads every row into a dictionary keyed by group ID, takes the group the
 * stage manager names, and sets a negative starting timer from the first-wave delay. Update
 * alternates between spawning the current wave and counting up to its Duration. After that count,
 * AdjustWaveTime rescales the next wave's Duration from where the left-most enemies stand.
 * SpawnWave places units, registers them with the unit manager, and reveals alert buttons for
 * newly seen unit types, while a countdown text shows until the first spawn.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EnemySpawnerNew : MonoBehaviour
{
    [SerializeField]
    private string csvFileName = "Table/EnemyGroup";

    /// <summary>
    /// Maps a group ID to its waves in file order; waves are appended as rows are read, not sorted
    /// by waveID.
    /// </summary>
    private Dictionary<int, List<WaveToSpawn>> enemyWavesDictionary = new Dictionary<int, List<WaveToSpawn>>();

    /// <summary>
    /// After selection this is the same list object held in the dictionary, so Duration changes
    /// made by AdjustWaveTime alter those stored entries. It stays empty when no group matches,
    /// which makes Update skip spawning.
    /// </summary>
    public List<WaveToSpawn> selectedWaves = new List<WaveToSpawn>();

    [HideInInspector]
    public float timer = 0f;

    public int currentWaveIndex = 0; // 当前波次索引
    private bool waitingForNextWave = false; // 等待下一波的状态

    public Transform minSpawn, maxSpawn;

    
    public GameObject spawnEffect; // 当前的刷怪特效
    public GameObject spawnEffect_Human;
    public GameObject spawnEffect_Dwalf;
    public GameObject spawnEffect_Elf;

    public float firstWaveDelay; // 初次生成怪物的延迟时间
    public float firstWaveTimer = 0f; // 记忆当前的游戏计时器
    public bool hasFirstWaveArrived = false; // 判断是否已经生成了第一波怪物
    public TextMeshProUGUI arrivingText; // 显示敌人到来时间的文本
    /// <summary>
    /// Thresholds on the averaged enemy x position used by AdjustWaveTime; adjustParam is the
    /// fraction cut from a wave's Duration when that position is above middlePointX.
    /// </summary>
    private float middlePointX = 28f;
    private float leftPontX = 11f;
    private float adjustParam = 0.3f;

    public List<EnemyAlertButton> enemyAlertButtons = new List<EnemyAlertButton>();    // 敌军图标按钮集合
    public List<string> spawnedUnitName = new List<string>(); // 已经出生的怪物名

    public NavMeshManager navMeshManager;
    public WhimManager whimManager;
    public UnitManager unitManager;

    //---------------------创建实例---------------------
    [HideInInspector]
    public static EnemySpawnerNew instance { get; private set; }

    private void Awake()
    {
        // Only the first instance registers; later ones stay alive but are not reachable through
        // instance.
        if(instance == null)
        {
            instance = this;
        }
    } 
    //--------------------------------------------------

    void Start()
    {

        int currentMapID = StageManager.instance.currentChosenStage.mapID;
        // Map IDs 2, 3 and 4 swap in a themed effect; any other ID keeps the effect assigned in
        // the inspector.
        if (currentMapID == 2)
        {
            spawnEffect = spawnEffect_Human;
        }
        if (currentMapID == 3)
        {
            spawnEffect = spawnEffect_Dwalf;
        }
        if (currentMapID == 4)
        {
            spawnEffect = spawnEffect_Elf;
        }
        hasFirstWaveArrived = false;
        LoadEnemyWaves();
        Debug.Log("加载敌人预制体数据完成");

        SelectRandomEnemySet();

        if(StageManager.instance.CheckWhimActive(4))    // 敌人延迟到来
        {
            // This whim replaces the inspector delay outright, and the mastery bonus below is
            // added on top of either value.
            firstWaveDelay = 180;
        }
        firstWaveDelay = firstWaveDelay + MasteryManager.instance.GetActiveBasicMasteryEffect(12);  // 准备的更久了
        // Example: with a delay of 30, the timer must climb from -30 to the first wave's Duration,
        // say 20, so 50 seconds pass before index 1 spawns.
        timer = -firstWaveDelay;
    }

    // 更新去下一波的时间文本和判断有无波次显示
    void Update()
    {
        firstWaveTimer += Time.deltaTime;
        UpdateArrivingText();


        // With no selected group nothing spawns, and the countdown update above also does nothing
        // without waves.
        if (selectedWaves.Count == 0)
        {
            return;
        }

        if (!waitingForNextWave)
        {
            // The wave at the current index spawns on the first frame the flag is false, including
            // the very first frame. The flag then holds off spawning until the timer reaches that
            // wave's Duration.
            SpawnWave(selectedWaves[currentWaveIndex]);
            waitingForNextWave = true; 
        }
        else
        {
            timer += Time.deltaTime; // 更新计时器
            if (timer >= selectedWaves[currentWaveIndex].Duration)
            {
                // After the first wave the timer restarts at 0, so later gaps equal each wave's
                // Duration alone.
                timer = 0;
                waitingForNextWave = false; // 等待下一波次
                currentWaveIndex++; // 推进到下一个波次
                if (currentWaveIndex >= selectedWaves.Count) // 如果波次到达末尾
                {
                    // Clamping makes the last wave spawn again after every Duration for the rest
                    // of the stage.
                    currentWaveIndex = selectedWaves.Count - 1; // 确保不超出列表范围
                }
                // Runs after the index moves, so it sets the Duration of the wave about to spawn,
                // which is the wait that follows it.
                AdjustWaveTime();
            }
        }
    }

    // 调整刷怪时间
    private void AdjustWaveTime()
    {
        // 获取除了当前 unitName 以外的 enemyUnitList，并按 posX 升序排序
        

        float posX;
        // Units with this nameKey are left out of the position average.
        List<Unit> countedEnemies = unitManager.enemyUnitList.Where(unit => unit.nameKey != "UnitName_26").ToList();
        // posX is the mean x of up to three left-most counted enemies; enemies at x 15, 20, 40 and
        // 50 give (15+20+40)/3 = 25.
        if (countedEnemies.Count >= 3)
        {
            // 如果有三个或以上的元素，选 x 坐标最小的三个元素
            posX = countedEnemies.OrderBy(unit => unit.transform.position.x).Take(3).Average(unit => unit.transform.position.x);
        }
        else if (countedEnemies.Count == 2)
        {
            // 如果只有两个元素，选 x 坐标最小的两个元素
            posX = countedEnemies.OrderBy(unit => unit.transform.position.x).Take(2).Average(unit => unit.transform.position.x);
        }
        else if (countedEnemies.Count == 1)
        {
            // 如果只有一个元素，选 x 坐标最小的一个元素
            posX = countedEnemies[0].transform.position.x;
        }
        else
        {
            // With no counted enemies posX equals middlePointX, which is not greater than it, so
            // the normal branch keeps the original Duration.
            posX = middlePointX;
        }

        // 调整计时
        if (posX > middlePointX && currentWaveIndex < selectedWaves.Count)
        {
            // 刷怪加快
            float originalDuration = selectedWaves[currentWaveIndex].OriginalDuration;
            // Example: OriginalDuration 20 with adjustParam 0.3 gives 14 seconds. Each branch
            // starts from OriginalDuration, so changes never compound across repeats of the same
            // wave.
            float duration = originalDuration - originalDuration * adjustParam;
            Debug.Log("我军优势，刷怪加快" + (selectedWaves[currentWaveIndex].Duration).ToString() + "——" + duration.ToString());
            selectedWaves[currentWaveIndex].Duration = duration;
        }
        else if (posX < leftPontX && currentWaveIndex < selectedWaves.Count)
        {
            // When the enemy average lies left of leftPontX the wait stretches by half:
            // OriginalDuration 20 becomes 30.
            float originalDuration = selectedWaves[currentWaveIndex].OriginalDuration;
            // 刷怪减慢
            float duration = originalDuration + originalDuration * (0.5f);
            Debug.Log("敌军优势，刷怪减慢快" + (selectedWaves[currentWaveIndex].Duration).ToString() + "——" + duration.ToString());
            selectedWaves[currentWaveIndex].Duration = duration;
        }
        else
        {
            Debug.Log("均是正常刷怪" + (selectedWaves[currentWaveIndex].Duration).ToString());
            // 正常刷怪
            selectedWaves[currentWaveIndex].Duration = selectedWaves[currentWaveIndex].OriginalDuration;
        }
    }


    //Load each enemy into their wave
    private void LoadEnemyWaves()
    {
        // 读取 CSV 文件    
        TextAsset csvFile = Resources.Load<TextAsset>(csvFileName);
        // Splits on newline only and drops the first line as a header; blank lines are skipped
        // below.
        string[] lines = csvFile.text.Split('\n').Skip(1).ToArray();

        foreach (string line in lines)
        {
            if (string.IsNullOrWhiteSpace(line)) continue;

            string[] columns = line.Split(',');
            // 确保至少有三列并且第一列不为空
            if (columns.Length >= 3 &&
                !string.IsNullOrWhiteSpace(columns[0]))
            {
                // The columns are group ID, wave ID and Duration in seconds. int.Parse and
                // float.Parse throw on malformed text here. Duration uses the invariant culture,
                // so a dot is the decimal separator.
                int enemySetID=int.Parse(columns[0]);
                int waveID = int.Parse(columns[1]);
                float duration = float.Parse(columns[2],CultureInfo.InvariantCulture);

                List<UnitsToSpawn> unitsToSpawn = new List<UnitsToSpawn>();
                // The remaining columns are read as name/count pairs. Stopping at Length-1
                // guarantees columns[i+1] exists, so an unpaired trailing name is ignored. Pairs
                // with an empty name or a non-integer count are dropped.
                for (int i = 3; i < columns.Length-1; i += 2) // 从第4列开始，每两列一组
                {
                    if (!string.IsNullOrWhiteSpace(columns[i]) && int.TryParse(columns[i + 1], out int count))
                    {
                        unitsToSpawn.Add(new UnitsToSpawn(columns[i], count));
                    }
                }

                WaveToSpawn wave = new WaveToSpawn(enemySetID,waveID, duration, unitsToSpawn);
                // Creates the group's list on its first row.
                if (!enemyWavesDictionary.ContainsKey(enemySetID))
                {
                    enemyWavesDictionary[enemySetID] = new List<WaveToSpawn>();
                }

                enemyWavesDictionary[enemySetID].Add(wave);
            }
        }
    }

    private void SelectRandomEnemySet()
    {
        if (enemyWavesDictionary.Count == 0)
        {
            Debug.LogWarning("兵表id为空");
            return;
        }

        // -1 from the stage manager means no group; it, or an ID absent from the table, leaves
        // selectedWaves empty.
        int selectedKey=StageManager.instance.GetRandomEnemyGroupID();
        if(selectedKey != -1)
        {
            if (enemyWavesDictionary.ContainsKey(selectedKey))
            {
                selectedWaves = enemyWavesDictionary[selectedKey];
                Debug.LogWarning("使用兵表id=" + selectedKey);
                return; // 找到匹配的id，提前返回
            }
            else
            {
                Debug.LogWarning("从关卡管理器取不到兵表id");
            }
        }
        
    }


    private void SpawnWave(WaveToSpawn wave)
    {

        // Whim 16 spreads spawns over the area bounded by the whim manager's transforms instead of
        // the spawn rectangle.
        bool spawnAtRandomPoint=whimManager.CheckWhimActive(16);

        // 翻转 unitsToSpawn 列表
        var reversedUnits = new List<UnitsToSpawn>(wave.unitsToSpawn);
        // The reversed copy spawns entries last-first without reordering the wave's stored list.
        reversedUnits.Reverse();

        foreach (var spawnInfo in reversedUnits)
        {
            // 构建预制件路径
            string unitPath = $"Prefabs/Army/{spawnInfo.UnitName}";
            // UnitName is a prefab name under Prefabs/Army inside a Resources folder.
            GameObject unitPrefab = Resources.Load<GameObject>(unitPath);

            if (unitPrefab != null)
            {
                Unit prefabUnit;
                string unitNameKey;
                for (int i = 0; i < spawnInfo.UnitCount; i++)
                {
                    Vector3 spawnPoint;
                    if (spawnAtRandomPoint == true)
                    {
                        spawnPoint=SelectSpawnPoint_Random();
                    }
                    else
                    {
                        spawnPoint = SelectSpawnPoint();
                    }

                    // The effect and the unit are created at the same point with no rotation.
                    GameObject.Instantiate(spawnEffect, spawnPoint, Quaternion.identity);
                    GameObject newUnit=GameObject.Instantiate(unitPrefab, spawnPoint, Quaternion.identity);
                    

                    newUnit.GetComponent<Unit>().SetFactionEnemy();

                    unitManager.AddToEnemyList(newUnit.GetComponent<Unit>());
                    

                    // Reaching the enemy limit returns from the whole method. The remaining units
                    // and entries are not spawned, and this entry's arrival and alert-button steps
                    // are skipped.
                    if(unitManager.enemyUnitList.Count>=unitManager.enemyUnitLimit)
                    {
                        return;
                    }
                }

                // The first entry that finishes spawning hides the countdown text.
                if (!hasFirstWaveArrived)
                {
                    arrivingText.gameObject.SetActive(false);
                    hasFirstWaveArrived = true; // 生成一次怪物后隐藏文本
                }

                // The alert button receives the prefab's Unit, not a spawned instance.
                prefabUnit = unitPrefab.GetComponent<Unit>();
                unitNameKey = prefabUnit.nameKey;
                if (!spawnedUnitName.Contains(unitNameKey))
                {
                    
                    
                    spawnedUnitName.Add(unitNameKey);
                    // This equals the new last index, so buttons go out in order of first
                    // appearance: the third distinct nameKey uses enemyAlertButtons[2]. Names
                    // beyond the button count get no button.
                    int buttonIndex = spawnedUnitName.IndexOf(unitNameKey);

                    if (buttonIndex < enemyAlertButtons.Count)
                    {
                        enemyAlertButtons[buttonIndex].gameObject.SetActive(true);
                        enemyAlertButtons[buttonIndex].enemyUnit = prefabUnit;

                        // 更新 UI
                        enemyAlertButtons[buttonIndex].ShowUI();

                    }
                }
            }
            else
            {
                // A missing prefab skips only this entry; later entries still spawn.
                Debug.LogError($"找不到预制体: {unitPath}");
            }
        }
    }

    /// <summary>
    /// Picks x and y uniformly between the two corner transforms, with z at 0; unlike the random
    /// variant, this point is not checked for walkability.
    /// </summary>
    public Vector3 SelectSpawnPoint()
    {
        Vector3 spawnPoint = Vector3.zero;
        spawnPoint.y = UnityEngine.Random.Range(minSpawn.position.y, maxSpawn.position.y);
        spawnPoint.x = UnityEngine.Random.Range(minSpawn.position.x, maxSpawn.position.x);
        return spawnPoint;
    }

    /// <summary>
    /// Draws a point within the whim manager's bounds, then replaces it with the nearest walkable
    /// point when the navmesh manager reports it unwalkable.
    /// </summary>
    public Vector3 SelectSpawnPoint_Random()
    {
        Vector3 spawnPoint = Vector3.zero;

        // 随机生成 x 和 y 坐标
        float xpos = UnityEngine.Random.Range(whimManager.minX.position.x, whimManager.maxX.position.x);
        float ypos = UnityEngine.Random.Range(whimManager.minY.position.y, whimManager.maxY.position.y);

        // 更新生成点的坐标
        spawnPoint.x = xpos;
        spawnPoint.y = ypos;

        // 确保生成点在可走区域
        if (!navMeshManager.IsPositionWalkable(spawnPoint))
        {
            spawnPoint = navMeshManager.FindNearestWalkablePoint(spawnPoint);
        }

        return spawnPoint;
    }



    //Update the outline text for when the enemies arrive
    public void UpdateArrivingText()
    {
        // Shows firstWaveDelay plus the first wave's Duration minus the elapsed time, rounded up:
        // 30 + 20 - 12.2 = 37.8 displays 38. Once any entry has spawned, the text is hidden and no
        // longer updated.
        if (hasFirstWaveArrived) return;
        // 确保有波次数据
        if (selectedWaves.Count > 0 && arrivingText != null)
        {
            // 计算距离第一波怪物生成的时间
            float timeUntilNextWave = firstWaveDelay + selectedWaves[0].Duration - firstWaveTimer;

            // 向上取整，并更新 UI 文本
            arrivingText.text = LanguageDynamic.CombineText("Main_EnemyArriving", Mathf.CeilToInt(timeUntilNextWave));
        }
    }
}

/// <summary>
/// Duration is the live wait after the wave spawns and may be rescaled; OriginalDuration keeps the
/// CSV value as the base for each rescale.
/// </summary>
public class WaveToSpawn
{
    public int EnemySetID { get; private set; }
    public int WaveID { get; private set; }
    public float Duration { get; set; }

    public float OriginalDuration { get; private set; }
    public List<UnitsToSpawn> unitsToSpawn { get; private set; } // 多单位支持

    public WaveToSpawn(int enemySetID, int waveID, float duration ,List<UnitsToSpawn> spawnInfoList)
    {
        this.EnemySetID = enemySetID;
        this.WaveID=waveID;
        this.Duration = duration;
        this.OriginalDuration = duration;
        this.unitsToSpawn = spawnInfoList;
    }
}

/// <summary>
/// One name/count pair from a CSV row: UnitName locates the prefab and UnitCount is how many copies
/// SpawnWave creates.
/// </summary>
public class UnitsToSpawn
{
    public string UnitName { get; private set; } // 兵种预制体名称
    public int UnitCount { get; private set; }  // 生成数量

    public UnitsToSpawn(string unitName, int unitCount)
    {
        this.UnitName = unitName;
        this.UnitCount = unitCount;
    }
}

/*
 * Loads mastery templates from a CSV resource, builds the active masteries of the selected
 * commander, and tracks a separate mastery level with experience. LoadMasteryFromCSV has to run
 * before GetCurrentCommanderMastery, because active entries are resolved by id against
 * allMasteries. GetCurrentCommanderMastery sums basic mastery levels over the commander's three
 * gears and collects relic mastery ids. It then copies the matching templates into the active
 * lists that GetActiveBasicMasteryEffect and CheckRelicActive query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Globalization;

public class MasteryManager : MonoBehaviour
{
    private string csvFileName = "Table/Mastery"; // 精通列表CSV文件名
    public List<Mastery> allMasteries = new List<Mastery>(); // 已经获取到的精通列表    
    public List<Mastery> relicMasteries = new List<Mastery>(); // 已经获取到的遗物类精通列表

    public List<Mastery> allActiveBasicMasteries = new List<Mastery>(); // 获取当前所有激活精通类型
    public List<Mastery> allActiveRelicMasteries = new List<Mastery>();// 获取当前所有激活遗物精通类型

    [HideInInspector] public static MasteryManager instance { get; private set; }

    [HideInInspector] public int currentLevel = 1;
    [HideInInspector] public int currentEXP;
    [HideInInspector] public readonly int maxLevel = 5;
    /// <summary>
    /// Indexed by currentLevel: level 1 needs 800 to reach 2, and level 4 needs 1500 to reach 5.
    /// Index 0 is not read because levels start at 1, and index 5 is not read while maxLevel is 5.
    /// </summary>
    [HideInInspector] public readonly int[] needEXP = { 0, 800, 900, 1000, 1500, 12000};

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    public void GetCurrentCommanderMastery()
    {
        allActiveBasicMasteries.Clear();
        allActiveRelicMasteries.Clear();

        //获取指挥官
        int currentCommanderId = PlayerPrefs.GetInt("CommanderID");
        Commander commander = SaveData.instance.commanders.Find(c => c.id == currentCommanderId);

        if (commander == null)
        {
            Debug.LogWarning($"未找到ID为{currentCommanderId}的指挥官");
            return;
        }

        //临时精通激活字典，用于后期大于5级精通合并
        Dictionary<int, int> tempMasteryLevels = new Dictionary<int, int>();
        // A set, so a relic mastery carried by several gears is recorded once and activated at
        // level 1.
        HashSet<int> processedRelicMasteries = new HashSet<int>();

        // 遍历指挥官装备的圣遗物
        Gear[] gears = new Gear[] { commander.currentGear_1, commander.currentGear_2, commander.currentGear_3 };
        foreach (var gear in gears)
        {
            if (gear == null) continue;

            // 处理普通精通
            ProcessMasteryLevel(gear.masteryID_1, gear.masteryLevel_1, tempMasteryLevels);
            ProcessMasteryLevel(gear.masteryID_2, gear.masteryLevel_2, tempMasteryLevels);
            ProcessMasteryLevel(gear.masteryID_3, gear.masteryLevel_3, tempMasteryLevels);

            // 处理遗物精通
            if (gear.isRelicGear && gear.masteryID_Relic != 0)
            {
                processedRelicMasteries.Add(gear.masteryID_Relic);
            }
        }

        // 收集普通精通，组装激活精通列表
        foreach (var entry in tempMasteryLevels)
        {
            var masteryId = entry.Key;
            var level = entry.Value;
            var masteryTemplate = GetMasteryById(masteryId);

            if (masteryTemplate != null)
            {
                // The copy takes only id, descKey, masteryType and effectPerLevel plus the summed
                // level. minEffectLevel, maxEffectLevel and scorePerLevel keep their defaults of
                // 1. An id with no template is dropped silently.
                var masteryCopy = new Mastery
                {
                    id = masteryTemplate.id,
                    descKey = masteryTemplate.descKey,
                    masteryType = masteryTemplate.masteryType,
                    effectPerLevel = masteryTemplate.effectPerLevel,
                    level = level
                };
                allActiveBasicMasteries.Add(masteryCopy);
            }
        }

        // 收集遗物精通，组装激活精通列表
        foreach (var masteryId in processedRelicMasteries)
        {
            var masteryTemplate = GetMasteryById(masteryId);
            if (masteryTemplate != null)
            {
                var masteryCopy = new Mastery
                {
                    id = masteryTemplate.id,
                    descKey = masteryTemplate.descKey,
                    masteryType = masteryTemplate.masteryType,
                    effectPerLevel = masteryTemplate.effectPerLevel,
                    level = 1
                };
                allActiveRelicMasteries.Add(masteryCopy);
            }
        }
    }

    private void ProcessMasteryLevel(int masteryId, int level, Dictionary<int, int> levelDict)
    {
        // Id 0 marks an empty mastery slot on the gear.
        if (masteryId == 0) return;

        if (levelDict.ContainsKey(masteryId))
        {
            // Levels from different slots and gears add up. For example, the same mastery at level
            // 2 on one gear and 3 on another becomes level 5.
            levelDict[masteryId] += level; // 如果已存在，叠加等级
        }
        else
        {
            levelDict[masteryId] = level; // 如果不存在，直接添加
        }
    }

    public int GetActiveBasicMasteryEffect(int masteryId)
    {

        Mastery mastery = allActiveBasicMasteries.FirstOrDefault(m => m.id == masteryId);
        if (mastery == null)
        {
            return 0;
        }
        int level = mastery.level;
        int perLevel = mastery.effectPerLevel;

        // For example, level 5 with effectPerLevel 2 gives 10. A mastery that is not active gives
        // 0.
        return (level * perLevel);
    }


    public bool CheckRelicActive(int relicMasteryId)
    {
        // Active relic ids are matched with 10000 added to the argument, so CheckRelicActive(3)
        // looks for id 10003.
        return allActiveRelicMasteries.Any(m => m.id == relicMasteryId + 10000);
    }

    public void LoadMasteryFromCSV()
    {
        try
        {
            // 从Resources加载CSV文件
            TextAsset csvFile = Resources.Load<TextAsset>(csvFileName);
            // Splitting on both '\r' and '\n' with RemoveEmptyEntries leaves no blank lines from
            // CRLF endings. The first remaining line is treated as the header.
            string[] lines = csvFile.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            // 跳过标题行
            foreach (var line in lines.Skip(1))
            {
                if (string.IsNullOrWhiteSpace(line)) continue;

                // Columns are read by position: 0 id, 2 descKey, 3 type, 4 effect per level, 5 and
                // 6 min and max effect level, 7 score. Column 1 is not read.
                string[] fields = line.Split(',');
                try
                {
                    var mastery = new Mastery
                    {
                        id = int.Parse(fields[0]),
                        descKey = fields[2],
                        masteryType = int.Parse(fields[3]),
                        effectPerLevel = int.Parse(fields[4]),
                        minEffectLevel = int.Parse(fields[5]),
                        maxEffectLevel = int.Parse(fields[6]),
                        scorePerLevel = SafeParseFloat(fields[7])
                    };

                    // 添加到对应的列表
                    allMasteries.Add(mastery);

                    // Type 2 rows go into both allMasteries and relicMasteries.
                    if (mastery.masteryType == 2)
                    {
                        relicMasteries.Add(mastery);
                    }
                }
                catch (FormatException e)
                {
                    Debug.LogError($"Error loading relics from CSV: Format error in line: {line}, Error message: {e.Message}");
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError($"载入出错，哪一步错了自己找问题: {e.Message}");
        }
    }

    //通过ID返回精通模板
    public Mastery GetMasteryById(int masteryId)
    {
        return allMasteries.FirstOrDefault(m => m.id == masteryId);
    }
    public void addEXP(int exp)
    {
        // Once at maxLevel, further experience is not accumulated.
        if (currentLevel >= maxLevel) return;
        currentEXP += exp;
        // 从当前等级开始检查升级
        while (currentEXP >= needEXP[currentLevel])
        {
            currentLevel++;
            Debug.Log("精通升到" + currentLevel);
            currentEXP -= needEXP[currentLevel - 1]; // 用掉当前等级的经验
            // Stopping at maxLevel keeps the loop from reading past the thresholds. Any experience
            // left over stays in currentEXP.
            if(currentLevel >= maxLevel)
            {
                break;
            }
        }
        Debug.Log("精通经验" + exp + "，当前精通等级" + currentLevel + "，当前精通经验" + currentEXP);
    }

    private static float SafeParseFloat(string value)
    {
        // Invariant culture makes '.' the decimal separator whatever the device locale. Text that
        // fails to parse logs an error and yields 0.
        if (float.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out float result))
        {
            return result;
        }

        Debug.LogError("解析浮点数失败: " + value);
        return 0f;
    }
}

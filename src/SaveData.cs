/*
 * Persists player progress as one JSON file under the persistent data folder and restores it into
 * the commanders, gear, mastery, achievement and stage managers. On start it migrates a demo save
 * if only that exists, otherwise loads the main file. Any load or migration failure falls back to
 * a fresh save that overwrites the file. Saving converts live objects into the nested serializable
 * Info classes. Loading rebuilds gear first so commanders can re-link their equipped items by ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SaveData : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is set before any Start runs; if two instances exist, the one whose
    /// Awake runs last wins.
    /// </summary>
    [HideInInspector]
    public static SaveData instance { get; private set; }

    public List<Commander> commanders;

    public List<AchievementInfo> achievements; // 用于灵活排序胜率
    public List<Gear> allGear;

    public AchievementManager achievementManager;
    public GearManager gearManager;

    /// <summary>
    /// These paths are set only in Start, so calling SavePlayerData or LoadPlayerData before this
    /// component's Start has run uses null paths.
    /// </summary>
    private string savePath;
    private string demoPath;
    private string filePath;

    public StageManager stageManager;

    // 存档版本管理
    public int saveVersion = 1;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // 初始化路径
        savePath = Path.Combine(Application.persistentDataPath, "SaveData");
        demoPath = Path.Combine(Application.persistentDataPath, "SaveData_Demo");
        filePath = Path.Combine(savePath, "PlayerData.json");

        // 检查是否存在Demo存档且当前存档不存在
        if(!File.Exists(filePath) && Directory.Exists(demoPath))
        {
            string demoFilePath = Path.Combine(demoPath, "PlayerData.json");
            if(File.Exists(demoFilePath))
            {
                // Taken only when the main file is missing and the demo file exists; it returns
                // early because migration loads the new file itself.
                MigrateFromDemoSave(demoFilePath);
                return;
            }
        }

        LoadPlayerData();
    }

    /// <summary>
    /// Copies demo data field by field into a fresh PlayerData; currentStageID and
    /// maxCompleteStageID keep their initial values 101 and 0. Any exception, such as unreadable
    /// JSON, resets to a new save instead.
    /// </summary>
    private void MigrateFromDemoSave(string demoFilePath)
    {
        try
        {
            Debug.Log("检测到Demo存档，正在迁移数据...");

            // 确保目标目录存在
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }

            // 读取Demo存档数据
            string json = File.ReadAllText(demoFilePath);
            PlayerData demoData = JsonUtility.FromJson<PlayerData>(json);

            // 创建新的存档数据（阶段ID将自动使用类中的默认值）
            PlayerData newData = new PlayerData
            {
                // 其他数据正常迁移
                commanderInfos = demoData.commanderInfos,
                masteryLevel = demoData.masteryLevel,
                masteryEXP = demoData.masteryEXP,
                achievements = demoData.achievements,
                currentOGRE = demoData.currentOGRE,
                fragmentCount = demoData.fragmentCount,
                allGear = demoData.allGear,
                heatID_1 = demoData.heatID_1,
                heatID_2 = demoData.heatID_2,
                heatID_3 = demoData.heatID_3

                // 阶段相关数据留空，将使用类中定义的默认值
            };

            // 保存新存档（包含迁移的数据）
            File.WriteAllText(filePath, JsonUtility.ToJson(newData));

            Debug.Log("Demo存档数据迁移完成！阶段ID已重置为默认值");

            // 加载这个新创建的存档
            LoadPlayerData();
        }
        catch (Exception e)
        {
            Debug.LogError("Demo存档迁移失败：" + e.Message);
            // 迁移失败时创建新存档
            CreateNewSaveData();
        }
    }

    /// <summary>
    /// Leaves only commander ID 2 unlocked and not flagged new, resets mastery to level 1 with 0
    /// EXP, clears achievements and gear, then writes the file at once, replacing any existing
    /// save.
    /// </summary>
    public void CreateNewSaveData()
    {
        // 初始化指挥官数据
        foreach (var commander in commanders)
        {
            commander.isUnlock = (commander.id == 2); // 测试时影刃解锁
            commander.isNew = (commander.id == 2 ? false : true); // 影刃不会显示new标记
        }

        MasteryManager.instance.currentLevel = 1;
        MasteryManager.instance.currentEXP = 0;

        achievementManager.ResetAchievements();
        gearManager.allGear = new List<Gear>();

        SavePlayerData();
    }

    // 存档（加入阶段数据）
    public void SavePlayerData()
    {
        if (!Directory.Exists(savePath)) Directory.CreateDirectory(savePath);

        // Empty gear slots are saved as ID 0, and loading looks gear up by that ID, so a gear item
        // with ID 0 would be equipped into every empty slot. stageManager.currentChosenStage must
        // be non-null, since its id is read directly.
        PlayerData data = new PlayerData
        {
            commanderInfos = commanders.ConvertAll(c => new CommanderInfo
            {
                id = c.id,
                isUnlock = c.isUnlock,
                isNew = c.isNew,
                gearID_1 = c.currentGear_1?.id ?? 0,
                gearID_2 = c.currentGear_2?.id ?? 0,
                gearID_3 = c.currentGear_3?.id ?? 0
            }),

            masteryLevel = MasteryManager.instance.currentLevel,
            masteryEXP = MasteryManager.instance.currentEXP,

            achievements = achievementManager.achievements.ConvertAll(a => new AchievementInfo
            {
                id = a.id,
                currentProgress = a.currentProgress,
                isCompleted = a.isCompleted
            }),

            // 记得保存阶段数据
            currentStageID = stageManager.currentChosenStage.id,
            maxCompleteStageID = stageManager.maxCompleteStageID,

            currentOGRE = stageManager.currentOGRE,
            fragmentCount = gearManager.fragmentCount,
            heatID_1 = stageManager.heatID_1,
            heatID_2 = stageManager.heatID_2,
            heatID_3 = stageManager.heatID_3,

            allGear = gearManager.allGear.ConvertAll(g => new GearInfo
            {
                id = g.id,
                obtainTimeTicks = g.obtainTime.Ticks,
                gearType = g.gearType,
                iconID = g.iconID,

                isRelicGear = g.isRelicGear,

                masteryID_1 = g.masteryID_1,
                masteryLevel_1 = g.masteryLevel_1,
                masteryID_2 = g.masteryID_2,
                masteryLevel_2 = g.masteryLevel_2,
                masteryID_3 = g.masteryID_3,
                masteryLevel_3 = g.masteryLevel_3,
                masteryID_Relic = g.masteryID_Relic,
                masteryLevel_Relic = g.masteryLevel_Relic,

                gearScore = g.gearScore,                
                isFavorite = g.isFavorite,
                isNew = g.isNew,
                equippedByCommanderIDs = g.equippedByCommanderIDs
            })
        };

        // The whole file is rewritten on each save from the managers' current lists.
        File.WriteAllText(filePath, JsonUtility.ToJson(data));
        Debug.Log($"存档成功！装备数：{data.allGear.Count}");
    }

    // 读档（加入阶段数据）
    public void LoadPlayerData()
    {
        // A missing file starts a new save. Any exception while reading, parsing or restoring, for
        // example a file without a commanderInfos list, logs the error and resets to a new save,
        // overwriting that file.
        if (!File.Exists(filePath))
        {
            CreateNewSaveData();
            return;
        }

        try
        {
            string json = File.ReadAllText(filePath);
            PlayerData data = JsonUtility.FromJson<PlayerData>(json);

            // 先恢复装备列表
            gearManager.allGear = data.allGear.ConvertAll(g =>
            {
                Gear gear = g.ToGear();
                gear.equippedByCommanderIDs = g.equippedByCommanderIDs ?? new List<int>();
                return gear;
            });

            // 再恢复指挥官数据
            foreach (var info in data.commanderInfos)
            {
                // Saved entries whose ID matches no commander in the list are skipped.
                Commander c = commanders.Find(c => c.id == info.id);
                if (c != null)
                {
                    c.isNew = info.isNew;

                    // 恢复关联的装备
                    c.currentGear_1 = gearManager.allGear.Find(g => g.id == info.gearID_1);
                    c.currentGear_2 = gearManager.allGear.Find(g => g.id == info.gearID_2);
                    c.currentGear_3 = gearManager.allGear.Find(g => g.id == info.gearID_3);

                    // Registers this commander with each item it wears; the file also stores these
                    // IDs in equippedByCommanderIDs.
                    if (c.currentGear_1 != null) c.currentGear_1.AddEquipmentUser(c.id);
                    if (c.currentGear_2 != null) c.currentGear_2.AddEquipmentUser(c.id);
                    if (c.currentGear_3 != null) c.currentGear_3.AddEquipmentUser(c.id);
                }
            }

            // 恢复全局数据
            MasteryManager.instance.currentLevel = data.masteryLevel;
            MasteryManager.instance.currentEXP = data.masteryEXP;
            achievements = data.achievements;

            stageManager.currentChosenStageID = data.currentStageID;
            stageManager.maxCompleteStageID = data.maxCompleteStageID;

            stageManager.currentOGRE = data.currentOGRE;
            gearManager.fragmentCount = data.fragmentCount;
            stageManager.heatID_1 = data.heatID_1;
            stageManager.heatID_2 = data.heatID_2;
            stageManager.heatID_3 = data.heatID_3;
            foreach (Commander c in commanders)
            {
                // With heat IDs 2, 5 and 0, commanders 2 and 5 are marked, and a commander with ID
                // 0 would also match the unused slot.
                c.isHeat = c.id == data.heatID_1 || c.id == data.heatID_2 || c.id == data.heatID_3;
            }
        }
        catch (Exception e)
        {
            Debug.LogError("读档失败：" + e.Message);
            CreateNewSaveData();
        }
    }
    
    // 根据ID查找装备
    private Gear GetGearByID(List<GearInfo> gears, int id)
    {
        // ID 0 means an empty slot and gives null; otherwise returns a new Gear built from the
        // matching info, or null if none matches.
        if (id == 0) return null;

        GearInfo info = gears.Find(g => g.id == id);
        if (info == null) return null;

        Gear gear = info.ToGear();
        gear.equippedByCommanderIDs = info.equippedByCommanderIDs ?? new List<int>();
        return gear;
    }


    public Commander GetCommanderByID(int commanderID)
    {
        // Null list entries are skipped; a miss logs a warning and returns null, so callers must
        // handle null.
        Commander target = commanders.Find((c) => c != null && c.id == commanderID);

        if (target == null)
        {
            Debug.LogWarning($"未找到ID为 {commanderID} 的指挥官");
        }

        return target;
    }

    // 读取数据结构（加入阶段数据）
    [System.Serializable]
    public class PlayerData
    {
        public List<CommanderInfo> commanderInfos;

        public int masteryLevel = 1;
        public int masteryEXP;

        public List<AchievementInfo> achievements;

        /// <summary>
        /// JsonUtility fills the fields present in the JSON and leaves the rest at these initial
        /// values, so a file without currentStageID loads stage 101, and one without masteryLevel
        /// loads level 1.
        /// </summary>
        public int currentStageID = 101;
        public int maxCompleteStageID;

        public int currentOGRE;
        public int fragmentCount;
        public int heatID_1;
        public int heatID_2;
        public int heatID_3;

        public List<GearInfo> allGear = new List<GearInfo>();
    }

    [System.Serializable]
    public class CommanderInfo
    {
        public int id;
        public bool isUnlock;
        public bool isNew = true;

        // 装备数据
        public int gearID_1;
        public int gearID_2;
        public int gearID_3;
    }

    [System.Serializable]
    public class AchievementInfo
    {
        public int id;
        public int currentProgress;
        public bool isCompleted;
    }

    [System.Serializable]
    public class GearInfo
    {
        public int id = 1;
        /// <summary>
        /// Read from the clock when the object is created, so an info built without a saved time
        /// gets its creation moment.
        /// </summary>
        public long obtainTimeTicks = DateTime.Now.Ticks;
        public int gearType = 1;
        public int iconID = 1;

        public bool isRelicGear = false;

        public int masteryID_1 = 1;
        public int masteryLevel_1 = 1;
        public int masteryID_2 = 2;
        public int masteryLevel_2 = 1;
        public int masteryID_3 = 3;
        public int masteryLevel_3 = 1;
        public int masteryID_Relic = 0;
        public int masteryLevel_Relic = 1;

        public int gearScore = 1;
        public bool isFavorite = false;
        public bool isNew = false;
        public List<int> equippedByCommanderIDs = new List<int>();

        /// <summary>
        /// Builds a runtime Gear with the same values; the equipped ID list is the same List
        /// object, not a copy, so changes through one are seen by the other.
        /// </summary>
        public Gear ToGear()
        {
            return new Gear
            {
                id = this.id,
                obtainTime = new DateTime(obtainTimeTicks),
                gearType = gearType,
                iconID = iconID,

                isRelicGear = isRelicGear,

                masteryID_1 = masteryID_1,
                masteryLevel_1 = masteryLevel_1,
                masteryID_2 = masteryID_2,
                masteryLevel_2 = masteryLevel_2,
                masteryID_3 = masteryID_3,
                masteryLevel_3 = masteryLevel_3,
                masteryID_Relic = masteryID_Relic,
                masteryLevel_Relic = masteryLevel_Relic,

                gearScore = gearScore,
                isFavorite = isFavorite,
                isNew = isNew,
                equippedByCommanderIDs = equippedByCommanderIDs
            };
        }
    }
}

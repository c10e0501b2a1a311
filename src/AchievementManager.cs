/*
 * Loads achievement definitions from a CSV text asset in Resources, overlays saved progress from
 * SaveData, and then raises OnAchievementsLoaded so listeners know the list is ready. Start keeps
 * that order because the save overlay can only match ids already in the list. Progress changes and
 * resets edit the shared GameAchievement objects in place, so a reference returned by
 * GetAchievementByID sees later updates.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class AchievementManager : MonoBehaviour
{
    // 单例实例
    [HideInInspector]
    public static AchievementManager instance { get; private set; }

    // CSV 文件名
    string csvFileName = "Table/Achievement";

    // 存储从 CSV 文件中读取的成就数据
    public List<GameAchievement> achievements;

    // 定义一个事件，成就数据加载完成后触发
    public event Action OnAchievementsLoaded;

    private void Awake()
    {
        // Each Awake overwrites instance, so the most recently awakened manager is the one other
        // code reaches.
        instance = this; // 初始化单例实例

    }

    void Start()
    {
        // 从 CSV 文件中读取成就数据
        LoadAchievementsFromCSV();
       

        LoadAchievementsFromSaveData();


        // 触发初始化完成事件
        OnAchievementsLoaded?.Invoke();
    }

   

    public GameAchievement GetAchievementByID(int id)
    {
        // Returns null when no id matches; with duplicate ids the first row loaded from the CSV
        // wins.
        return achievements.Find(achievement => achievement.id == id); // 查找指定 ID 的成就
    }

    /// <summary>
    /// Unknown ids and already completed achievements are both ignored with a warning, so extra
    /// calls after completion do nothing.
    /// </summary>
    public void AddAchievementProgress(int achievementId, int progress = 1)
    {
        GameAchievement achievement = achievements.Find(a => a.id == achievementId); // 查找指定 ID 的成就
        if (achievement != null && !achievement.isCompleted)
        {
            achievement.currentProgress += progress; // 增加进度
            // Progress is capped at needProgress before the completion test, e.g. need 5, current
            // 4, add 3 gives 7, which is set back to 5 and then marks the achievement completed.
            if (achievement.currentProgress > achievement.needProgress)
            {
                achievement.currentProgress = achievement.needProgress; // 超过最大进度
            }
            if (achievement.currentProgress >= achievement.needProgress)
            {
                achievement.isCompleted = true; // 完成成就
            }
        }
        else
        {
            Debug.LogWarning("找不到成就 " + achievementId + " 或者已经完成"); // 如果找不到成就或者已经完成
        }
    }

    public void LoadAchievementsFromCSV()
    {
        // The outer catch covers failures for the whole file, such as a missing asset
        // (Resources.Load gives null, so reading text throws), and stops loading the remaining
        // rows.
        try
        {
            // 读取 CSV 文件
            TextAsset achievementData = Resources.Load<TextAsset>(csvFileName);
            // Splitting on both CR and LF with RemoveEmptyEntries handles Windows and Unix line
            // endings and drops blank lines, so the first remaining line is the header that
            // Skip(1) removes.
            string[] lines = achievementData.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);


            // 跳过标题行
            foreach (string line in lines.Skip(1))
            {
                if (!string.IsNullOrWhiteSpace(line))
                {
                    // 解析 CSV 行
                    string[] fields = line.Split(',');

                    // Only FormatException is caught per row, so a non-numeric id or progress
                    // skips just that row; an exception of another type goes to the outer catch
                    // and ends the whole load.
                    try
                    {
                        // 创建一个新的成就实例
                        GameAchievement achievement = new GameAchievement();

                        // 从 CSV 中解析数据并设置成就实例
                        achievement.id = int.Parse(fields[0]);
                        achievement.textKey = fields[1];
                        achievement.needProgress = int.Parse(fields[2]);

                        // 将成就实例添加到列表中
                        achievements.Add(achievement);
                    }
                    catch (FormatException ex)
                    {
                        Debug.LogError("Error loading relics from CSV: Format error in line: " + line + ", Error message: " + ex.Message);
                    }
                }
            }

        }
        catch (Exception ex)
        {
            Debug.LogError("Error loading relics from CSV: " + ex.Message);
        }
    }

    /// <summary>
    /// Clears runtime progress only; definitions and SaveData are left untouched.
    /// </summary>
    public void ResetAchievements()
    {
        foreach (GameAchievement achievement in achievements)
        {
            achievement.currentProgress = 0;
            achievement.isCompleted = false;
        }
    }


 

    public void LoadAchievementsFromSaveData()
    {
        // Without a SaveData instance every achievement keeps its CSV defaults of zero progress
        // and not completed.
        if (SaveData.instance != null)
        {
            foreach (SaveData.AchievementInfo info in SaveData.instance.achievements)
            {
                // Saved entries whose id no longer appears in the CSV are logged and skipped.
                GameAchievement achievement = achievements.Find(a => a.id == info.id);
                if (achievement != null)
                {
                    achievement.currentProgress = info.currentProgress;
                    achievement.isCompleted = info.isCompleted;
                }
                else
                {
                    Debug.Log("找不到成就ID: " + info.id);
                }
            }
        }
        else
        {
            Debug.LogWarning("无法加载成就存档，SaveData 实例无效。");
        }
    }

    /// <summary>
    /// id, textKey and needProgress come from the CSV columns in that order; currentProgress and
    /// isCompleted are runtime state filled from the save or by AddAchievementProgress.
    /// </summary>
    [Serializable]
    public class GameAchievement
    {
        public int id;
        public string textKey;
        public int needProgress;
        public int currentProgress;
        public bool isCompleted;
    }
}

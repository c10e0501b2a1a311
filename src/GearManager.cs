/*
 * Keeps the player's gear collection: it creates random gear with three distinct basic entries and
 * a possible relic entry, scores it, adds it, and equips, dismantles, destroys or unequips it.
 * allGear is the source list. The three per-slot lists and the ID set are derived from it and
 * rebuilt by CategorizeGearsByType and UpdateGearIDIndex, which Start runs in that order. Mastery
 * data is copied from masteryManager in Awake, so generation needs Awake to have run first.
 * Destroying and unequipping raise the static events, and equipping and dismantling refresh the UI
 * singletons and save through SaveData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GearManager : MonoBehaviour
{
    #region 基础数据
    public static GearManager instance { get; private set; } // 单例模式
    public List<Gear> allGear = new List<Gear>(); // 存储玩家的全部装备
    public List<Gear> gearList_Type1 = new List<Gear>(); // 生锈的徽章装备列表
    public List<Gear> gearList_Type2 = new List<Gear>(); // 复古的军刀装备列表
    public List<Gear> gearList_Type3 = new List<Gear>(); // 破碎的响指装备列表
    public MasteryManager masteryManager; // 总掌握效果管理器
    public List<Mastery> allMasteries; // 存储所有词条
    public List<Mastery> relicMasteries; // 存储所有稀有词条
    public int fragmentCount; // 分解获得的碎片数量
    /// <summary>
    /// GenerateGearID, AddNewGear and UpdateGearIDIndex fill this set, and DestroyGear removes an
    /// ID so that it can be drawn again.
    /// </summary>
    public HashSet<int> existingGearIDs = new HashSet<int>(); // 记录已使用的装备ID（id，用于隔天后继续生成id）
    /// <summary>
    /// When random draws fail, this is added to the ...999 base and then incremented.
    /// UpdateGearIDIndex resets it.
    /// </summary>
    public int fallbackCounter = 1; // 后备序列号（用于同一天生成超过999件装备的情况）
    public AudioClip dismantleSound; // 分解音效

    [Header("遗物词条掉落设置")]
    private int minRelicDropLevel = 21; // 最低换算关卡等级
    private int maxRelicDropLevel = 100; // 最高换算关卡等级
    [Range(0f, 1f)] private float minRelicChance = 0.03f; // 低等级关卡概率
    [Range(0f, 1f)] private float maxRelicChance = 0.15f; // 高等级关卡概率

    public static event Action<Gear> OnGearEquipped; // 监听装备
    public static event Action<Gear> OnGearUnequipped; // 监听卸下
    public static event Action<Gear> OnGearDestroyed; // 监听销毁
    /// <summary>
    /// These wrappers let other classes raise the static events, because C# only lets the declaring
    /// class invoke an event directly.
    /// </summary>
    public static void TriggerOnGearEquipped(Gear gear) { OnGearEquipped?.Invoke(gear); }
    public static void TriggerOnGearUnequipped(Gear gear) { OnGearUnequipped?.Invoke(gear); }
    public static void TriggerOnGearDestroyed(Gear gear) { OnGearDestroyed?.Invoke(gear); }
    #endregion

    #region 初始化
    private void Awake()
    {
        // Only the first instance claims the singleton, but every instance still loads the mastery
        // data below.
        if (instance == null)
        {
            instance = this; // 确保多场景下单例存在
        }

        // The two lists are copied after loading, so later changes to masteryManager's lists do
        // not reach them.
        masteryManager.LoadMasteryFromCSV(); //  加载CSV
        allMasteries = new List<Mastery>(masteryManager.allMasteries);
        relicMasteries = new List<Mastery>(masteryManager.relicMasteries);

        if (SceneManager.GetActiveScene().name == "GameScene")
        {
            masteryManager.GetCurrentCommanderMastery(); // 从总掌握获取关键词条
        }
    }

    private void OnDestroy()
    {
        // The events are static and outlive this object. Clearing them drops every subscriber,
        // including ones added by other objects.
        OnGearEquipped = null;
        OnGearUnequipped = null;
        OnGearDestroyed = null; // 释放监听资源，确保内存无泄漏
    }

    public void Start()
    {
        // Both calls read whatever allGear holds at this point.
        CategorizeGearsByType(); // 分类装备列表
        UpdateGearIDIndex(); // 更新现有装备id池子
    }
    #endregion

    #region 生成装备
    // 随机生成装备，并分配词条
    public Gear GenerateRandomGear(int DropLevel, int specialStageID = 0, bool isRelicGear = false)
    {
        Gear newGear = new Gear();

        // 生成唯一ID（格式：YYMMDD-XXX）
        newGear.id = GenerateGearID();
        newGear.obtainTime = DateTime.Now;
        Debug.Log("记录生成时间：" + newGear.obtainTime);

        // Integer Random.Range excludes its upper bound, so this yields 1, 2 or 3.
        newGear.gearType = UnityEngine.Random.Range(1, 4); // 随机分配佩戴位置

        // The three checks run in order and the last match wins. If every slot list is empty, the
        // gear becomes type 2. If only types 1 and 3 are empty, it becomes type 1.
        if (gearList_Type3.Count == 0) { newGear.gearType = 3; }// 如果3号位装备数量为空，强制生成3号位装备
        if (gearList_Type1.Count == 0) { newGear.gearType = 1; }// 如果1号位装备数量为空，强制生成1号位装备
        if (gearList_Type2.Count == 0) { newGear.gearType = 2; }// 如果2号位装备数量为空，强制生成2号位装备

        // The icon index runs from 0 to 49, because the upper bound is excluded.
        newGear.iconID = UnityEngine.Random.Range(0, 50);

        // 随机生成3条A类词条（无重复）
        var availableMasteries = allMasteries.FindAll(m => m.masteryType == 1);
        // With fewer than three type-1 entries the draw loop below could not finish, so generation
        // stops and returns null.
        if (availableMasteries.Count < 3)
        {
            Debug.LogError("Not enough base masteries available!");
            return null;
        }

        // 随机选择3个不同的A类词条
        List<Mastery> selectedMasteries = new List<Mastery>();
        // Draws with replacement and discards repeats until three different entries are held.
        while (selectedMasteries.Count < 3)
        {
            int randomIndex = UnityEngine.Random.Range(0, availableMasteries.Count);
            Mastery candidate = availableMasteries[randomIndex];

            if (!selectedMasteries.Contains(candidate))
            {
                selectedMasteries.Add(candidate);
            }
        }

        // 为词条分配等级
        newGear.masteryID_1 = selectedMasteries[0].id;
        // Each of the three entries gets its own random level, capped according to the drop level.
        newGear.masteryLevel_1 = CalculateMasteryLevel(selectedMasteries[0], DropLevel);

        newGear.masteryID_2 = selectedMasteries[1].id;
        newGear.masteryLevel_2 = CalculateMasteryLevel(selectedMasteries[1], DropLevel);

        newGear.masteryID_3 = selectedMasteries[2].id;
        newGear.masteryLevel_3 = CalculateMasteryLevel(selectedMasteries[2], DropLevel);

        // 关卡等级满足且概率允许时，或者是奇物关卡，附加一条稀有词条
        if (DropLevel >= minRelicDropLevel && relicMasteries.Count > 0)
        {
            // 计算当前关卡的动态概率
            float t = Mathf.InverseLerp(minRelicDropLevel, maxRelicDropLevel, DropLevel);
            // Example: DropLevel 60 gives t = 39/79 ≈ 0.49 and a chance of about 0.03 + 0.12 ×
            // 0.49 ≈ 0.089. InverseLerp clamps, so level 100 and above stay at 0.15.
            float currentChance = Mathf.Lerp(minRelicChance, maxRelicChance, t);

            // A special stage or the isRelicGear flag forces the relic entry, but only after the
            // outer level and relic-list checks have passed.
            if (UnityEngine.Random.value <= currentChance || specialStageID != 0 || isRelicGear)
            {
                newGear.isRelicGear = true; // 设置为遗物装备
                int randomIndex = UnityEngine.Random.Range(0, relicMasteries.Count);
                newGear.masteryID_Relic = relicMasteries[randomIndex].id;
                // These stage IDs replace the random relic pick with a fixed entry.
                if (specialStageID == 10001) // 如果是期刊关卡
                {
                    newGear.masteryID_Relic = relicMasteries.Find(m => m.id == 10023).id;
                }
                if (specialStageID == 10010) // 如果是武器库之愿关卡
                {
                    newGear.masteryID_Relic = relicMasteries.Find(m => m.id == 10057).id;
                }
                newGear.masteryLevel_Relic = 1;
            }
        }

        // 计算积分
        newGear.gearScore = CalculateGearScore(newGear);

        return newGear;
    }

    /// <summary>
    /// Builds a nine-digit integer from the yyMMdd date followed by a suffix from 001 to 999; for
    /// example, prefix P and suffix 7 give P007. Up to 100 random suffixes are tried against
    /// existingGearIDs. A free one is registered at once, so it cannot be handed out twice. Nine
    /// digits stay below int.MaxValue, so int.Parse does not overflow.
    /// </summary>
    private int GenerateGearID()
    {
        // 获取当前日期并格式化为 "YYMMDD"
        string datePrefix = System.DateTime.Now.ToString("yyMMdd");

        // 尝试生成不重复的后三位（最多尝试100次）
        for (int attempt = 0; attempt < 100; attempt++)
        {
            // 生成001-999的随机数，并格式化为3位字符串
            int randomSuffix = UnityEngine.Random.Range(1, 1000);
            string suffix = randomSuffix.ToString("D3");

            // 合并日期前缀和后三位，转换为整型ID
            int candidateID = int.Parse(datePrefix + suffix);

            // 检查是否已存在该ID
            if (!instance.existingGearIDs.Contains(candidateID))
            {
                instance.existingGearIDs.Add(candidateID); // 记录新ID
                return candidateID;
            }
        }

        // 若100次尝试均失败（极小概率事件），返回兜底ID
        int fallbackID = int.Parse(datePrefix + "999");
        // The post-increment returns the current counter and then advances it, so successive
        // fallback IDs differ by one.
        return fallbackID + instance.fallbackCounter++; // 确保不重复
    }

    /// <summary>
    /// Drop level 1 returns the minimum directly. Otherwise the cap rises linearly from
    /// minEffectLevel at level 1 to maxEffectLevel at level 100 and above, and the result is
    /// uniform between the minimum and that cap. Example: min 1, max 10 and level 50 give progress
    /// 49/99 ≈ 0.49, cap round(5.45) = 5, and a result from 1 to 5. The +1 is needed because
    /// integer Random.Range excludes its upper bound.
    /// </summary>
    private int CalculateMasteryLevel(Mastery mastery, int Droplevel = 1)
    {
        if(Droplevel == 1) {return mastery.minEffectLevel; } // 关卡等级为1时，直接返回最低词条等级
        // 计算词条等级
        float progress = Mathf.Clamp01((Droplevel - 1) / 99f);
        int maxLevel = Mathf.RoundToInt(Mathf.Lerp(mastery.minEffectLevel, mastery.maxEffectLevel, progress));

        return UnityEngine.Random.Range(mastery.minEffectLevel, maxLevel + 1);
    }

    /// <summary>
    /// For each of the three basic entries found in allMasteries, adds scorePerLevel × level,
    /// rounded; unknown IDs are skipped. Relic gear then gets a flat 100, and the relic entry's
    /// level is not scored. Example: 2.4 × 3 rounds to 7.
    /// </summary>
    private int CalculateGearScore(Gear gear)
    {
        int score = 0;
        Mastery m1 = allMasteries.Find(m => m.id == gear.masteryID_1);
        if (m1 != null) score += Mathf.RoundToInt(m1.scorePerLevel * gear.masteryLevel_1);
        Mastery m2 = allMasteries.Find(m => m.id == gear.masteryID_2);
        if (m2 != null) score += Mathf.RoundToInt(m2.scorePerLevel * gear.masteryLevel_2);
        Mastery m3 = allMasteries.Find(m => m.id == gear.masteryID_3);
        if (m3 != null) score += Mathf.RoundToInt(m3.scorePerLevel * gear.masteryLevel_3);

        if (gear.isRelicGear) { score += 100; } // 遗物装备额外加分
        return score;
    }
    #endregion

    #region 装配相关
    /// <summary>
    /// Works on the card currently selected in GearUIManager and does nothing without a selection.
    /// The commander does the equipping, then the slot UI and buttons are refreshed and the player
    /// data is saved.
    /// </summary>
    public void EquipGear()//从商店装备当前装备
    {
        // 检查当前装备卡牌是否正确初始化
        if (GearUIManager.instance.currentChosenGearCard == null)
        {
            return;
        }

        Gear gear = GearUIManager.instance.currentChosenGearCard.gear;

        CommanderSelection.instance.currentChosenCommander.EquipGear(gear);
        GearUIManager.instance.UpdateSlotUI();
        GearUIManager.instance.UpdateEquipButtons();
        SaveData.instance.SavePlayerData();
    }
    #endregion
    #region 分解装备
    /// <summary>
    /// Rebuilds all three slot lists from allGear after the add. Adding the ID again is harmless
    /// for generated gear, which GenerateGearID already registered, because a HashSet ignores
    /// duplicates.
    /// </summary>
    public void AddNewGear(Gear gear)
    {
        gear.isNew = true;
        allGear.Add(gear);
        CategorizeGearsByType();

        Debug.Log("新增装备id=" + gear.id);

        existingGearIDs.Add(gear.id);
    }

    // 分解装备
    public void DismantleGear()
    {
        // 检查当前装备卡牌是否正确初始化
        if (GearUIManager.instance.currentChosenGearCard == null)
        {
            return;
        }

        Gear gear = GearUIManager.instance.currentChosenGearCard.gear;

        // Favourite gear, and gear worn by the currently selected commander, are rejected with an
        // error sound. Gear worn only by other commanders can still be dismantled, and DestroyGear
        // takes it off them.
        if (gear.isFavorite) { AudioManager.Instance.PlayErrorSound(); return; } // 收藏装备不能分解

        if (gear.equippedByCommanderIDs.Contains(CommanderSelection.instance.currentChosenCommander.id))
        { AudioManager.Instance.PlayErrorSound(); return; } //装备中装备不能分解

        // 记录分解的装备下标
        GearUIManager.instance._lastDecomposedIndex = GearUIManager.instance.spawnedCards.IndexOf(GearUIManager.instance.currentChosenGearCard.gameObject);

        // 增加碎片数量
        fragmentCount += 1;
        // A normal piece gives 1 fragment and a relic piece gives 3 in total.
        if (gear.isRelicGear)
        {
            fragmentCount += 2; // 额外获得碎片
        }

        // 销毁装备
        DestroyGear(gear.id);

        GearUIManager.instance.UpdateSlotUI();
        GearUIManager.instance.RefreshStorageUI(false);

        // 刷新玩家碎片显示
        ForgeManager.instance.fargmentCountText.text = fragmentCount.ToString();

        AudioManager.Instance.PlayUISound(dismantleSound, 0.6f, false);

        SaveData.instance.SavePlayerData();

        //解锁武器锻造按钮，因为分解了装备
        if (StageManager.instance != null)
        {
            // Dismantling reveals the forge button whenever a StageManager exists in the scene.
            StageManager.instance.ForgeButton.gameObject.SetActive(true);
        }
    }

    // 完全销毁指定装备
    public void DestroyGear(int gearID)
    {
        // Unknown IDs are ignored.
        Gear gear = allGear.Find(g => g.id == gearID);
        if (gear == null)
        {
            return;
        }

        // 通知所有佩戴者
        foreach (var commanderId in gear.equippedByCommanderIDs.ToList())
        {
            // The loop walks a copy of the wearer list made by ToList, so it is not disturbed if
            // that list changes while handlers run. Each wearer found in the save data has the
            // slot matching gearType cleared and an unequip event raised. Wearers that are not
            // found are skipped.
            Commander commander = SaveData.instance.GetCommanderByID(commanderId);
            if (commander != null)
            {
                // 强制卸下
                switch (gear.gearType)
                {
                    case 1: commander.currentGear_1 = null; break;
                    case 2: commander.currentGear_2 = null; break;
                    case 3: commander.currentGear_3 = null; break;
                }
                OnGearUnequipped?.Invoke(gear);
            }
        }

        // 触发销毁事件（供其他系统监听）
        OnGearDestroyed?.Invoke(gear);

        // 从分类列表中移除
        if (gearList_Type1.Contains(gear))
        {
            gearList_Type1.Remove(gear);
        }
        if (gearList_Type2.Contains(gear))
        {
            gearList_Type2.Remove(gear);
        }
        if (gearList_Type3.Contains(gear))
        {
            gearList_Type3.Remove(gear);
        }

        // 从全局装备池移除
        allGear.Remove(gear);
        // Freeing the ID lets GenerateGearID draw it again.
        existingGearIDs.Remove(gearID);
    }
    #endregion
    /// <summary>
    /// 更新装备ID索引（用于存档加载后重建ID生成池）
    /// </summary>
    public void UpdateGearIDIndex()
    {
        // 清空现有ID集合
        existingGearIDs.Clear();

        // 重建ID集合
        foreach (Gear gear in allGear)
        {
            if (gear != null) // 过滤可能的空引用
            {
                // Null entries are skipped. The fallback counter set after this loop becomes
                // allGear.Count − 998 when there are more than 999 pieces (1200 gives 202), and 1
                // otherwise.
                existingGearIDs.Add(gear.id);
            }
        }

        // 重置后备序列号（确保当天的后备计数连续）
        fallbackCounter = allGear.Count > 999 ? allGear.Count - 999 + 1 : 1;
    }

    /// <summary>
    /// Clears and refills the three slot lists from allGear. Gear whose gearType is not 1, 2 or 3
    /// lands in none of them.
    /// </summary>
    public void CategorizeGearsByType()
    {
        gearList_Type1.Clear();
        gearList_Type2.Clear();
        gearList_Type3.Clear();

        // Capacity is set only after Clear, because a capacity below Count throws. Sizing to
        // allGear.Count avoids regrowth while filling.
        gearList_Type1.Capacity = allGear.Count;
        gearList_Type2.Capacity = allGear.Count;
        gearList_Type3.Capacity = allGear.Count;

        foreach (var gear in allGear)
        {
            switch (gear.gearType)
            {
                case 1:
                    gearList_Type1.Add(gear);
                    break;
                case 2:
                    gearList_Type2.Add(gear);
                    break;
                case 3:
                    gearList_Type3.Add(gear);
                    break;
            }
        }
    }

    // 卸下指定装备
    public void UnEquipGear(Commander commander, Gear gear)
    {
        // Nothing changes unless the commander's slot for the gear's type holds a gear with the
        // same id. In that case the slot is cleared, the commander is removed from the gear's
        // wearers and the unequip event fires.
        if (commander == null || gear == null)
        {
            return;
        }

        switch (gear.gearType)
        {
            case 1:
                if (commander.currentGear_1 != null && commander.currentGear_1.id == gear.id)
                {
                    commander.currentGear_1 = null;
                    gear.RemoveEquipmentUser(commander.id);
                    TriggerOnGearUnequipped(gear);
                }
                break;
            case 2:
                if (commander.currentGear_2 != null && commander.currentGear_2.id == gear.id)
                {
                    commander.currentGear_2 = null;
                    gear.RemoveEquipmentUser(commander.id);
                    TriggerOnGearUnequipped(gear);
                }
                break;
            case 3:
                if (commander.currentGear_3 != null && commander.currentGear_3.id == gear.id)
                {
                    commander.currentGear_3 = null;
                    gear.RemoveEquipmentUser(commander.id);
                    TriggerOnGearUnequipped(gear);
                }
                break;
        }
        // This is logged even when nothing was removed.
        Debug.Log($"已卸下指挥官 {commander.id} 的 {gear.gearType} 号位装备");
    }
}

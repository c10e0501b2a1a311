/*
 * Loads relic definitions from a CSV text resource into a master list and per-race pools, then
 * rolls offers of relicCountToRandom relics that fit the current shop level, commander, race,
 * earlier picks and unstackable relic gear, steering away from the last three offers. A chosen
 * relic goes through ExecuteRelicEffect, which records it as selected and active, refreshes the
 * icon slots, may queue reward buildings, and uses reflection to call the public method named
 * "Relic" plus its id, if one exists. Relics with lasting timed effects are driven from Update,
 * which each frame in GameScene checks activeRelics and advances that relic's own timer field.
 * Rerolling charges gold at a cost that doubles per use unless relic 155 is active, and the cost
 * label colour tracks whether the player can afford it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Reflection;
using System;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Scene singleton whose relic effect methods are reached by name through reflection, so renaming a
/// public RelicN method or giving it parameters drops that relic's one-off effect without any error
/// at compile time.
/// </summary>
public class RelicManager : MonoBehaviour
{
    /// <summary>
    /// Resources path without an extension; Resources.Load&lt;TextAsset&gt; resolves it inside a
    /// Resources folder, so the table is expected at Resources/Table/Relic as a text asset.
    /// </summary>
    private string csvFileName = "Table/Relic"; // CSV文件的前缀
    /// <summary>
    /// Filled in CSV row order by LoadRelicsFromCSV; GMExecuteRelic indexes it by position while
    /// GetRelicById searches it by id, so row order and ids are separate things.
    /// </summary>
    [SerializeField]
    public List<Relic> allRelics = new List<Relic>(); // 存储所有Relic预制件

    /// <summary>
    /// Race pools built from the raceID column: 1 goes to humanRelics, 2 to demonRelics, 3 to
    /// dwalfRelics, and a relic listing several races lands in each matching list. The offer
    /// methods filter allRelics directly rather than reading these lists.
    /// </summary>
    [SerializeField]
    public List<Relic> humanRelics = new List<Relic>();
    [SerializeField]
    public List<Relic> demonRelics = new List<Relic>();
    [SerializeField]
    public List<Relic> dwalfRelics = new List<Relic>();

    /// <summary>
    /// Holds only relics whose raceID includes all of 1, 2 and 3; unlike the three race lists it is
    /// left in CSV order.
    /// </summary>
    [SerializeField]
    public List<Relic> commonRelics = new List<Relic>();

    /// <summary>
    /// The current offer; RandomRelics clears and refills it, LevelManager.UpdateChooseRelicPanel
    /// shows it, and SelectRandomRelic skips anything in it.
    /// </summary>
    [SerializeField]
    public List<Relic> RandomedRelics = new List<Relic>(); // 随机出来的三个遗物
    /// <summary>
    /// Grows by one entry per offered slot, duplicates included, so a fallback offer of relic 1
    /// adds it relicCountToRandom times; Awake empties it after loading.
    /// </summary>
    [SerializeField]
    public List<Relic> appearedRelics = new List<Relic>(); // 已经在章节中出现过的遗物
    [SerializeField]
    public List<Relic> activeRelics = new List<Relic>(); // 现在装备的遗物
    /// <summary>
    /// Every relic passed to ExecuteRelicEffect; both offer methods exclude these, so outside the
    /// relic-1 fallback a taken relic is not offered again.
    /// </summary>
    [SerializeField]
    public List<Relic> selectedRelics = new List<Relic>(); // 已经在战局中选到过的遗物
    /// <summary>
    /// Ids of non-stackable relics sitting on the commander's relic gear; rebuilt at the start of
    /// each RandomRelics call and reused unchanged by SelectRandomRelic.
    /// </summary>
    public List<int> unstackableMasteryOnCurrentEquip = new List<int>(); // 当前装备上的不可叠加遗物ID
    /// <summary>
    /// Number of relics per offer, and also the threshold below or at which RandomRelics falls back
    /// to copies of relic 1.
    /// </summary>
    public int relicCountToRandom = 3;

    /// <summary>
    /// Icon slots filled in activeRelics order by UpdateActiveRelicUI; each slot's GameObject needs
    /// a RelicTipManager component.
    /// </summary>
    public List<Image> activeRelicUI = new List<Image>();

    [HideInInspector]
    public static RelicManager instance { get; private set; } // 创建一个静态实例以便于访问

    public TMP_InputField GMInputField;
    /// <summary>
    /// Records which colour the reroll label currently shows so UpdateCostTextColor writes a colour
    /// only when affordability flips; starting true means the first frame with enough gold switches
    /// the label.
    /// </summary>
    private bool waitingGold = true;

    // 记忆深度
    private const int MEMORY_DEPTH = 3;
    // 用于存储最近展示的遗物组的队列
    private Queue<List<Relic>> lastSeenGroups = new Queue<List<Relic>>();
    public RewardCardManager rewardCardManager;
    public PortalManager portalManager;

    /// <summary>
    /// basicRerollCost comes from the Inspector and is adjusted once in Start; currentRerollCost is
    /// what the next reroll charges and is changed by rerolls and by relics 149, 155 and 173.
    /// </summary>
    public int basicRerollCost;
    public int currentRerollCost;

    public AudioClip alertAudio;

    [Header("各种单位")]
    public Unit cavalier;
    [Header("各种建筑")]
    public Building commander_1_3;
    /// <summary>
    /// Parts UI objects that Relic179 hides by scaling them to zero.
    /// </summary>
    [Header("各种特殊处理")]
    public GameObject parts_1;
    public GameObject parts_2;
    public GameObject parts_3;
    public GameObject parts_4;

    private void Awake()
    {
        // Only the first instance registers as the static instance, but every instance still loads
        // the CSV.
        if (instance == null)
        {
            instance = this;
        }
        // Loading in Awake lets other components query allRelics from their own Start.
        LoadRelicsFromCSV();
        appearedRelics.Clear();
    }

    private void Start()
    {
        // 保证倒计时在游戏场景中
        string currentScene = SceneManager.GetActiveScene().name;
        // Outside GameScene the reroll cost keeps its Inspector value and no label is written.
        if(currentScene != "GameScene") return;

        // 降低重抽遗物花费
        basicRerollCost -= MasteryManager.instance.GetActiveBasicMasteryEffect(5); // 基础特质加成
        // Example: a base cost of 10 with a mastery bonus of 4 becomes 6; a bonus of 12 would give
        // -2, which is raised to 1.
        if (basicRerollCost <= 1) basicRerollCost = 1;
        // Whim 15 overrides the mastery result and fixes the base cost at 1.
        if (WhimManager.instance.CheckWhimActive(15)) basicRerollCost = 1; // 奇思妙想加成
        currentRerollCost = basicRerollCost;
        UpdateCostText();
    }

    void Update()
    {
        // 保证倒计时在游戏场景中
        string currentScene = SceneManager.GetActiveScene().name;
        // Same scene guard as Start, so relic timers and the label colour only advance in
        // GameScene.
        if(currentScene != "GameScene") return;

        // 灰烛数持续变化文本
        if(this.gameObject.activeSelf == true)
        {
            UpdateCostTextColor();
        }
        
        // Each timed relic advances its timer only while its id is in activeRelics; two copies of
        // one id still run it once per frame because CheckRelicActive returns on the first match.
        if (CheckRelicActive(13))
        {
            Relic13_Update();
        }
        if (CheckRelicActive(15))
        {
            Relic15_Update();
        }
        if (CheckRelicActive(29))
        {
            Relic29_Update();
        }
        if (CheckRelicActive(48))
        {
            Relic48_Update();
        }
        if (CheckRelicActive(49))
        {
            Relic49_Update();
        }
        if (CheckRelicActive(125))
        {
            Relic125_Update();
        }
        if (CheckRelicActive(127))
        {
            Relic127_Update();
        }
        if (CheckRelicActive(138))
        {
            Relic138_Update();
        }
        if (CheckRelicActive(177))
        {
            Relic177_Update();
        }
    }

    void LoadRelicsFromCSV()
{
    try
    {
        // Splitting on both CR and LF with RemoveEmptyEntries accepts either line-ending style and
        // drops blank lines; Skip(1) drops the header row. If the resource is missing, Load
        // returns null and the .text access throws into the outer catch.
        var lines = Resources.Load<TextAsset>(csvFileName).text
            .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
            .Skip(1);

        foreach (var line in lines)
        {
            if (!string.IsNullOrWhiteSpace(line))
            {
                // Plain comma split with no quote handling, so a comma inside any cell shifts
                // every later column.
                var fields = line.Split(',');

                // Only FormatException is caught per row; such a row is logged and skipped while
                // later rows still load. An exception of another type, such as an index error from
                // a row with too few cells, leaves the loop and ends loading in the outer catch
                // with the rows read so far.
                try
                {
                    Relic relic = new Relic();
                    // Columns used: 0 id, 3 name key, 4 icon path, 5 description key, 6 to 8
                    // pipe-separated int lists, 9 stack flag, 10 to 12 reward building path, count
                    // and display path; columns 1 and 2 are not read.
                    relic.id = int.Parse(fields[0]);
                    relic.nameKey = fields[3];
                    relic.iconPath = fields[4];
                    relic.descKey = fields[5];
                    // Each list column is split on '|' and parsed as ints, so "2|3|4" gives
                    // {2,3,4}; an empty cell yields one empty string, which int.Parse rejects with
                    // a FormatException.
                    relic.shopLevels = Array.ConvertAll(fields[6].Split('|'), int.Parse);
                    relic.blockCommanderID = Array.ConvertAll(fields[7].Split('|'), int.Parse);
                    relic.raceID = Array.ConvertAll(fields[8].Split('|'), int.Parse);
                    relic.canStack = bool.Parse(fields[9].ToLower());
                    relic.rewardBuildingPath = fields[10];
                    relic.rewardBuildingCount = int.Parse(fields[11]);
                    relic.displayBuildingPath = fields[12];

                    // A missing icon is logged, but the relic is still registered with a null
                    // icon, which UpdateActiveRelicUI reports again later.
                    Sprite icon = Resources.Load<Sprite>(relic.iconPath);
                    if (icon == null)
                    {
                        Debug.LogError("Icon not found at path: " + relic.iconPath);
                    }
                    else
                    {
                        relic.icon = icon;
                    }

                    if(!string.IsNullOrEmpty(relic.rewardBuildingPath))
                    {
                        // The reward prefab path is relative to Prefabs/Building/ and is loaded
                        // only when the cell is non-empty.
                        Building building = Resources.Load<GameObject>("Prefabs/Building/" + relic.rewardBuildingPath).GetComponent<Building>();
                        if(building != null) relic.rewardBuilding = building;
                    }
    

                    // Registration happens only after every field has parsed, so a row that throws
                    // is never partly added.
                    allRelics.Add(relic);
                    if(relic.raceID.Contains(1))
                    {
                        humanRelics.Add(relic);
                    }
                    if(relic.raceID.Contains(2))
                    {
                        demonRelics.Add(relic);
                    }
                    if(relic.raceID.Contains(3))
                    {
                        dwalfRelics.Add(relic);
                    }
                    // A relic placed in commonRelics is also in all three race lists above.
                    if(relic.raceID.Contains(1) && relic.raceID.Contains(2) && relic.raceID.Contains(3))
                    {
                        commonRelics.Add(relic);
                    }
                }
                catch (FormatException e)
                {
                    Debug.LogError("Error loading relics from CSV: Format error in line: " + line + ", Error message: " + e.Message);
                }
            }
        }
        
        // commonRelics is not sorted here.
        SortRelicList(humanRelics);
        SortRelicList(demonRelics);
        SortRelicList(dwalfRelics);
    }
    catch (Exception e)
    {
        Debug.LogError("Error loading relics from CSV: " + e.Message);
    }
}

void SortRelicList(List<Relic> relicList)
{
    if (relicList == null) return;
    // Orders by descending raceID count, then ascending id: raceID [1,2,3] with id 9 comes before
    // [1] with id 2, and [1] id 2 before [1] id 5.
    relicList.Sort((a, b) => {
        int comparison = b.raceID.Length.CompareTo(a.raceID.Length);
        // 如果raceID长度相同，则返回id排序结果，否则返回raceID长度排序结果
        return comparison == 0 ? a.id.CompareTo(b.id) : comparison;
    });
}

    // 剔除当前状况下的不可能出现在随机池中的遗物后，随机遗物
    public void RandomRelics()
    {
        // 先获取遗物
        if(activeRelics.Count >= 30)
        {
            // At 30 or more active relics the offer becomes relicCountToRandom copies of relic 1,
            // with no filtering and no memory update.
            Relic relic = allRelics.FirstOrDefault(r => r.id == 1);
            RandomedRelics.Clear();
            for (int i = 0; i < relicCountToRandom; i++)
            {
                RandomedRelics.Add(relic);
                appearedRelics.Add(relic);
            }

            LevelManager.instance.UpdateChooseRelicPanel();
            return;
        }

        // The shop level used for filtering is LevelManager.currentLevel, matched against each
        // relic's shopLevels list.
        var currentCommander = CommanderManager.instance.currentCommander;
        int currentShopLevel = LevelManager.instance.currentLevel;
        unstackableMasteryOnCurrentEquip.Clear();
        // 检查每个装备槽是否为遗物装备，并记录不可叠加的遗物ID
        if (currentCommander.currentGear_1 != null && currentCommander.currentGear_1.isRelicGear)
        {
            // Relic gear stores the relic id offset by 10000, so masteryID_Relic 10013 looks up
            // relic 13.
            Relic relic = GetRelicById(currentCommander.currentGear_1.masteryID_Relic - 10000);
            if (relic != null && !relic.canStack)
            {
                unstackableMasteryOnCurrentEquip.Add(relic.id);
                Debug.Log(LanguageDynamic.CombineText(relic.descKey));
            }
        }
        if (currentCommander.currentGear_2 != null && currentCommander.currentGear_2.isRelicGear)
        {
            Relic relic = GetRelicById(currentCommander.currentGear_2.masteryID_Relic - 10000);
            if (relic != null && !relic.canStack)
            {
                unstackableMasteryOnCurrentEquip.Add(relic.id);
                Debug.Log(LanguageDynamic.CombineText(relic.descKey));
            }
        }
        if (currentCommander.currentGear_3 != null && currentCommander.currentGear_3.isRelicGear)
        {
            Relic relic = GetRelicById(currentCommander.currentGear_3.masteryID_Relic - 10000);
            if (relic != null && !relic.canStack)
            {
                unstackableMasteryOnCurrentEquip.Add(relic.id);
                Debug.Log(LanguageDynamic.CombineText(relic.descKey));
            }
        }

        // 筛选出可以出现的遗物
        var possibleRelics = allRelics.Where(
            relic => relic.shopLevels.Contains(currentShopLevel)
            && !relic.blockCommanderID.Contains(currentCommander.id) 
            && relic.raceID.Contains(currentCommander.race) 
            && !selectedRelics.Contains(relic)
            && !unstackableMasteryOnCurrentEquip.Contains(relic.id) // 确保不会重复选择不可叠加的遗物
        ).ToList();

        // 初始化随机结果列表
        RandomedRelics.Clear();

        // 如果可能出现的遗物数量小于或等于需要随机出的数量，则返回默认遗物
        if (possibleRelics.Count <= relicCountToRandom)
        {
            // This branch also fires when the candidate count equals the offer size: with exactly
            // 3 candidates and relicCountToRandom 3 the offer is three copies of relic 1 instead
            // of those 3 relics. The memory queue is not touched on this path.
            Relic relic = allRelics.FirstOrDefault(r => r.id == 1);
            RandomedRelics.Clear();
            for (int i = 0; i < relicCountToRandom; i++)
            {
                RandomedRelics.Add(relic);
                appearedRelics.Add(relic);
            }

            LevelManager.instance.UpdateChooseRelicPanel();
            return;
        }

        // 从记忆中收集最近展示的遗物
        var recentlySeen = lastSeenGroups.SelectMany(group => group).Distinct().ToList();

        // 筛选出可能出现且不在记忆中的遗物
        var eligibleRelics = possibleRelics.Where(relic => !recentlySeen.Contains(relic)).ToList();

        // The memory holds up to three past offers. If fewer than relicCountToRandom candidates
        // are unseen, the whole candidate list is used, so repeats are allowed rather than a short
        // offer. Example: 5 candidates of which 4 were seen recently leaves 1 unseen, so all 5
        // form the pool.
        List<Relic> selectionPool = eligibleRelics.Count >= relicCountToRandom ? eligibleRelics : possibleRelics;

        // 从选择池中随机选择遗物
        // The count is taken once, before the loop shrinks the pool.
        for (int i = 0, count = Mathf.Min(relicCountToRandom, selectionPool.Count); i < count; i++)
        {
            // Random.Range with int bounds excludes the upper bound, so the index stays inside the
            // shrinking pool. When the pool is possibleRelics itself, picks are removed from that
            // list too.
            int index = UnityEngine.Random.Range(0, selectionPool.Count);
            var selectedRelic = selectionPool[index];
            RandomedRelics.Add(selectedRelic);
            appearedRelics.Add(selectedRelic);
            selectionPool.RemoveAt(index); // 确保同一遗物不会被多次展示
        }

// 更新记忆
        if (RandomedRelics.Count > 0)
        {
            // A copy is enqueued so that clearing RandomedRelics on the next roll does not empty
            // the remembered group.
            lastSeenGroups.Enqueue(new List<Relic>(RandomedRelics));
            // Keeps only the newest three offers: after a fourth roll the oldest is dequeued and
            // its relics may be drawn as unseen again.
            if (lastSeenGroups.Count > MEMORY_DEPTH)
            {
                lastSeenGroups.Dequeue();
            }
        }

        while (RandomedRelics.Count < relicCountToRandom && possibleRelics.Count > 0)
        {
            Relic relic = possibleRelics.OrderBy(candidate => appearedRelics.Count(r => r.id == candidate.id)).FirstOrDefault();
            if (relic == null || RandomedRelics.Contains(relic))
            {
                break;
            }
            RandomedRelics.Add(relic);
            appearedRelics.Add(relic);
        }

        // 更新进度
        LevelManager.instance.UpdateChooseRelicPanel();
    }

    // 单独逻辑，抽1个随机遗物
    public Relic SelectRandomRelic()
    {
        // Single-draw helper used by Relic151; it reuses unstackableMasteryOnCurrentEquip as last
        // computed by RandomRelics instead of rereading the gear.
        var currentCommander = CommanderManager.instance.currentCommander;
        int currentShopLevel = LevelManager.instance.currentLevel;
        // Same filter as RandomRelics plus anything in the current offer, but with no memory queue
        // and no 30-relic cap.
        List<Relic> possibleRelics = allRelics.Where(
            relic => relic.shopLevels.Contains(currentShopLevel)
            && !relic.blockCommanderID.Contains(currentCommander.id) 
            && relic.raceID.Contains(currentCommander.race) 
            && !selectedRelics.Contains(relic)
            && !unstackableMasteryOnCurrentEquip.Contains(relic.id) // 确保不会重复选择不可叠加的遗物
        ).Where(relic => !RandomedRelics.Contains(relic)).ToList();
        
        // 如果没有足够的遗物可供选择，返回默认值或特定遗物
        if (possibleRelics.Count == 0)
        {
            // With no candidate it returns relic 1, or the first loaded relic if id 1 is absent,
            // or null when nothing loaded.
            var defaultRelic = allRelics.FirstOrDefault(r => r.id == 1);
            if(defaultRelic == null) return allRelics.FirstOrDefault();
            else return defaultRelic;
        }
        int index = UnityEngine.Random.Range(0, possibleRelics.Count);
        return possibleRelics[index];
    }

    

#region 用于重抽按钮

    public void ClickRerollButton()
    {
        // Without enough gold the click does nothing; otherwise the current cost is charged before
        // the new roll.
        if(GoldManager.Instance.currentGold >= currentRerollCost)
        {
            GoldManager.Instance.SubGold(currentRerollCost);
            RandomRelics();

            // Doubling example: a cost of 40 becomes 80, then 160; while relic 155 is active the
            // cost stays as set. The doubling follows RandomRelics, so the label shows the price
            // of the next reroll.
            if(CheckRelicActive(155) == false)
                currentRerollCost = this.currentRerollCost + this.currentRerollCost;

            // Caps the cost at 999999999 once the doubled value reaches it.
            if(currentRerollCost >= 999999999) currentRerollCost = 999999999;
            // 遗物效果
            if(CheckRelicActive(149))
            {
                // Relic 149 opens one more cell per reroll.
                CellManager.Instance.OpenCells(1);
            } 
            if(CheckRelicActive(173))
            {
                // Relic 173 shortens the portal requirement by 1 per reroll, not below 10; a value
                // already under 10 is raised to 10.
                portalManager.requireTime -= 1;
                if(portalManager.requireTime < 10) portalManager.requireTime = 10;
            }
            UpdateCostText();
        }
    }

    public TextMeshProUGUI rerollCostText;

    public void UpdateCostText()
    {
        // The label is the sprite tag followed by the number, the same tag the gold floating texts
        // use.
        if (rerollCostText != null)
        {
            rerollCostText.text = "<sprite=0>" + currentRerollCost.ToString();
        }
    }

    public void UpdateCostTextColor()
    {
        // Colour is written only on transitions: one colour once gold reaches the cost, the other
        // once it falls below. TryParseHtmlString fills the colour from the hex literal.
        if(waitingGold)
        {
            if(GoldManager.Instance.currentGold >= currentRerollCost)
            {
                waitingGold = false;
                UnityEngine.ColorUtility.TryParseHtmlString("#FFFA5E", out Color color);
                rerollCostText.color = color;
            }
        }
        else
        {
            if(GoldManager.Instance.currentGold < currentRerollCost)
            {
                waitingGold = true;
                UnityEngine.ColorUtility.TryParseHtmlString("#FF3D5D", out Color color);
                rerollCostText.color = color;
            }
        }
    }

#endregion  

#region 遗物效果

    // 查找某个遗物是否在当前装备中
    public bool CheckRelicActive(int relicID)
    {
        // Matches by id, so separate Relic objects sharing an id both count, and any single match
        // is enough.
        foreach (var relic in activeRelics)
        {
            if(relic.id == relicID) return true;
        }
        return false;
    }

    public Relic GetRelicById(int inputID)
    {
        // Returns null when no relic has the id.
        return allRelics.FirstOrDefault(m => m.id == inputID);
    }

    public void ExecuteRelicEffect(Relic relic, bool rewardBuilding = true) // 需要外部通过ID指定遗物
    {
        // Recording the relic before its effect method runs means the method, and any
        // SelectRandomRelic calls inside it, already see it as taken and active; Relic62, 65, 66
        // and 67 rely on CheckRelicActive being true at this point.
        selectedRelics.Add(relic);
        ActivateRelic(relic);

        // 奖励类建筑
        if(relic.rewardBuilding != null)
        {
            // Passing false for rewardBuilding skips only the reward buildings; selection,
            // activation and the effect method still happen.
            if(rewardBuilding)
                rewardCardManager.AddRewardBuilding(relic.rewardBuilding, relic.rewardBuildingCount);
        }

        // 功能类
        string methodName = "Relic" + relic.id.ToString();
        // GetMethod with a name alone finds a public method with exactly that name, e.g. "Relic13"
        // and not "Relic13_Update"; relics with only an Update method, or none at all, get no
        // one-off effect here.
        var method = this.GetType().GetMethod(methodName);
        if (method != null)
        {
            // Invoke passes no arguments, so each RelicN method has to take no parameters.
            method.Invoke(this, null);
        }
    }

    public void ActivateRelic(Relic relic)
    {
        // The list grows on every activation, repeats of an id included, and the icon slots are
        // rebuilt from the start each time.
        activeRelics.Add(relic);
        UpdateActiveRelicUI();
    }

    // 更新显示在UI上的激活的遗物
    public void UpdateActiveRelicUI()
    {
        // 先按照activeRelics.Count数量启用UI中的Image，并设置相应的Sprite和鼠标悬停文本
        for (int i = 0; i < activeRelics.Count; i++)
        {
            // 确保不超出UI数组的界限
            if (i < activeRelicUI.Count)
            {
                // Example: 7 active relics and 5 slots show the first 5, log the warning at the
                // sixth, and hide nothing because the second loop starts past the slot count.
                Image relicImage = activeRelicUI[i];
                // 启用图像
                relicImage.gameObject.SetActive(true);
                // 设置Sprite
                if (activeRelics[i].icon != null)
                {
                    // With a null icon the slot is still enabled but keeps whatever sprite and tip
                    // it showed before.
                    relicImage.sprite = activeRelics[i].icon;
                    // 设置鼠标悬停文本
                    relicImage.gameObject.GetComponent<RelicTipManager>().relic = activeRelics[i];
                    relicImage.gameObject.GetComponent<RelicTipManager>().text.text = LanguageDynamic.CombineText(activeRelics[i].descKey);
                }
                else
                {
                    Debug.LogError("Icon not found for relic: " + activeRelics[i].nameKey);
                }
            }
            else
            {
                // 如果尝试访问的索引超出了数组界限，则输出错误信息
                Debug.LogWarning("Not enough UI elements to display all active relics.");
                break; // 跳出循环避免进一步错误
            }
        }

        // 禁用剩余的UI元素
        for (int i = activeRelics.Count; i < activeRelicUI.Count; i++)
        {
            // Example: 2 active relics and 5 slots hide slots 2, 3 and 4.
            activeRelicUI[i].gameObject.SetActive(false);
        }
    }

    // GM功能
    public void GMExecuteRelic()
    {
        int inputID;
        // A non-numeric entry leaves inputID at 0, which falls through to the index check and is
        // rejected.
        int.TryParse(GMInputField.text, out inputID);
        // Four-digit codes are checked first: 1111 adds 100000 gold, 2222 raises the parts limit
        // by 80000 and adds 70000 parts, 3333 deals the enemy base its own current HP as damage,
        // 4444 resets all Steam stats including achievements and stores them.
        if(inputID == 1111)
        {
            GoldManager.Instance.AddGold(100000);
            return;
        }
        if(inputID == 2222)
        {
            PartsManager.instance.AddPartsLimit(80000);
            PartsManager.instance.AddParts(70000);
            return;
        }
        if(inputID == 3333)
        {
            GameManager.Instance.enemyBase.TakeDamage(GameManager.Instance.enemyBase.currentHP, true, true);
            return;
        }
        if(inputID == 4444)
        {
            Steamworks.SteamUserStats.ResetAllStats(true);
            Steamworks.SteamUserStats.StoreStats();
            return;
        }
        
        // The input is a 1-based position in allRelics, not a relic id: entering 5 runs the fifth
        // loaded row whatever its id.
        int index = inputID - 1; // 将输入的数字ID转换成列表索引
        if (index >= 0 && index < allRelics.Count)
        {
            Relic relic = allRelics[index];
            Debug.Log("通过GM触发遗物效果：" + relic.nameKey);
            ExecuteRelicEffect(relic);
        }
        else
        {
            Debug.Log("遗物索引无效！");
        }
    }

#endregion

// 以下开始遗物具体效果

// 很多遗物可以用初始状态的内容视作类似技能树的基础状态，在此基础上描述特殊状态，所以有一些Update

// 遗物1：【赠与宝钞】初始获得：1000灰烛
    // 起始灰烛 + 1000
    public void Relic1()
    {
        // A one-off gold grant at activation; relics 2, 30 and 31 follow the same pattern with
        // larger amounts.
        GoldManager.Instance.AddGold(1000);
    }

// 遗物2：【高利宝钞】初始获得：2000灰烛
    // 起始灰烛 + 2000
    public void Relic2()
    {
        GoldManager.Instance.AddGold(2000);
    }

// 遗物3：【邪灵振翅】击碎所有敌人，获得奖励
    // 击碎全场的敌人
    public void Relic3()
    {
        UnitManager.instance.KillAllEnemy();
    }

// 遗物4：【绚彩舞者】煌能塔、魔界之森、奇思妙想商会和地精工厂的生命值 * 5
    // 进入图5，找到有绚彩舞者的商店，鼠标悬停在遗物之后点击添加商品，就会描述这个效果，接着进关卡可以看见我们的煌能塔和其他三个建筑的血量会上升

    // 【战局中生效】
    public void Relic4()
    {
        // Both the placed buildings and the shop's building list are scaled; a building at 40 of
        // 60 HP ends at 200 of 300, keeping its HP ratio. Entries without a Unit component are
        // skipped.
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            Unit unit = building.GetComponent<Unit>();
            if(unit != null)
            {
                unit.maxHP *= 5;
                unit.currentHP *= 5;
            }
        }
        
        foreach (Building building in CardShopManager.instance.buildingList)
        {
            Unit unit = building.GetComponent<Unit>();
            if(unit != null)
            {
                unit.maxHP *= 5;
                unit.currentHP *= 5;
            }
        }
    }

// 遗物5：【醍醐股】收回所有部队，按部队数量 * 50，获得灰烛
    // 场上的士兵全部死亡，按兵种计算灰烛（部队数量*50灰烛）
    public void Relic5()
    {
        // The army count is read before KillAllArmy runs, so 12 units give 600 gold.
        GoldManager.Instance.AddGold(UnitManager.instance.armyUnitList.Count * 50);
        UnitManager.instance.KillAllArmy();
    }

// 遗物6：【教波多征】将所有已经过行军时间的部队按照兵种顺序部署，少将返回大本营
    // 那个地东方会获得所有已经经过行军的关卡，那两个商店会删除，换成全兵种商店

    // 【战局中生效】
    public void Relic6()
    {
        // Counts the closed cells and asks OpenCells for exactly that many, opening the whole
        // grid; the shop refresh UI is then hidden.
        int closedCellCount = 0;
        foreach (Cell cell in CellManager.Instance.cells)
        {
            if(cell.isOpen == false)
            {
                closedCellCount += 1;
            }
        }
        CellManager.Instance.OpenCells(closedCellCount);

        CardShopManager.instance.refreshUI.SetActive(false);
    }

// 遗物7：【守财奴堂】使用灰烛购买灰烛，将我方建筑血量全部降低为1
    // 灰烛翻倍，建筑都只剩1点血

    // 【战局中生效】
    public void Relic7()
    {
        // Adding currentGold to itself doubles the balance, e.g. 1200 becomes 2400.
        GoldManager.Instance.AddGold(GoldManager.Instance.currentGold);
        foreach (Building building in BuildingManager.instance.buildingList)
        {
           Unit unit = building.GetComponent<Unit>();
           // Buildings at 1 or 2 HP are skipped; the rest take currentHP - 1 damage with both
           // flags set, e.g. 80 HP takes 79 so it lands on 1.
           if(unit != null && unit.currentHP > 2)
           {
                unit.TakeDamage(unit.currentHP - 1, true, true);
           }
        }
    }

// 遗物9：【狄厄里克】缩短商店公开时间和战斗准备时间长度，以及缩短花费
    // 12条橙色的禁用线蓝色变普通的禁用线，时间三分之一缩短，缩短花费，按灰烛减少比例计算

    // 【战局中生效】
    public void Relic9()
    {
        // Every level time is zeroed and every level cost cut by a rounded 30%: 500 becomes 350,
        // and 7 becomes 5 because 2.1 rounds to 2.
        for (int i = 0; i < LevelManager.instance.timeOnLevel.Count; i++) 
        {
            LevelManager.instance.timeOnLevel[i] = 0;
            LevelManager.instance.CostOnLevel[i] -= Mathf.RoundToInt(LevelManager.instance.CostOnLevel[i] * 0.3f);
        }

        // The running cost is cut by the same rule and its label refreshed.
        LevelManager.instance.currentCost -= Mathf.RoundToInt(LevelManager.instance.currentCost * 0.3f);
        LevelManager.instance.UpdateLevelCostText();
    }

// 遗物10：【擂鼓邦本】永久将所有进度降低一个等级，每关所需冒险时间降低20%
    // 进度降低等级，本关时间减为80%
    public void Relic10()
    {
        // The level drops only when above 1.
        if(LevelManager.instance.currentLevel > 1) LevelManager.instance.LevelDown();
        foreach (Building building in CardShopManager.instance.buildingList)
        {
            // Rarity-5 buildings become free in the shop list, and any of the four dealt cards
            // holding one is set to 0 and redrawn.
            if(building.rare == 5)
            {
                building.goldCost = 0;
            }
        }

        if(CardShopManager.instance.card1.building.rare == 5)
        {
            CardShopManager.instance.card1.goldCost = 0;
            CardShopManager.instance.card1.UpdateCardUI();
        }
        if(CardShopManager.instance.card2.building.rare == 5)
        {
            CardShopManager.instance.card2.goldCost = 0;
            CardShopManager.instance.card2.UpdateCardUI();
        }
        if(CardShopManager.instance.card3.building.rare == 5)
        {
            CardShopManager.instance.card3.goldCost = 0;
            CardShopManager.instance.card3.UpdateCardUI();
        }
        if(CardShopManager.instance.card4.building.rare == 5)
        {
            CardShopManager.instance.card4.goldCost = 0;
            CardShopManager.instance.card4.UpdateCardUI();
        }
    } 

// 遗物11：【慈烬圣光】初始显示：可维修他方建筑，自己的建筑完全无敌
    // 这个遗物禁用对方修理，并且对方只能打自己的部队，不能打自己的建筑
    public void Relic11()
    {
        // 遗物效果在UnitManager和Unit类中
    }

// 遗物12：【激素维爱】初始显示：回收生命值小于一半的建筑，返还生成总成本的90%
    // 这个遗物之前已经实装了回收按钮
    public void Relic12()
    {
    }

// 遗物13：【金融风暴】永久每400秒，所有持有的建筑会根据自身的产出配置白送一轮产出，不受煌能符影响。
    // 【战局中生效】
    float timer_relic13;

    public void Relic13_Update()
    {
        // The timer counts frame time only while relic 13 is active in GameScene, and resetting to
        // 0 discards any overshoot. At 400 seconds every non-null building gets one extra Produce
        // call.
        timer_relic13 += Time.deltaTime;
        if(timer_relic13 >= 400)
        {
            timer_relic13 = 0;
            List<Building> buildingList = new List<Building>();
            // The new list is replaced at once by BuildingManager's own list, so the loop walks
            // that list directly.
            buildingList = BuildingManager.instance.buildingList;
            for (int i = 0; i < buildingList.Count; i++)
            {
                if(buildingList[i] != null) buildingList[i].Produce();
            }
        }
    }

// 遗物14：【加速轮盘】指挥官的战技冷却缩小 40%。注意！指挥官的默认战技冷却可能不为2秒
    // 指挥官战技CD缩短40%
    // 这个遗物直接作用于指挥官
    public void Relic14()
    {
        // Adds 0.4 to the commander's static cooldown bonus list; how the entries combine is
        // decided by the commander code.
        CommanderManager.instance.currentCommander.staticCooldownBonuses.Add(0.4f);
        // 战斗中的改动是作用于UnitManager的，使用ApplyUnitAttributeChange方法可以修改所有生效中的单位的属性
    }

// 遗物15：【新王领军】部队每隔 30s 回复 50% 血量
    // 部队每隔30秒回复50%血量
    float timer_relic15;

    public void Relic15_Update()
    {
        // Every 30 seconds each damaged army unit recovers RoundToInt(maxHP * 0.5): 75 max HP
        // heals 38 (37.5 rounds to even), 25 max HP heals 12. Units at full HP are skipped.
        timer_relic15 += Time.deltaTime;
        if(timer_relic15 >= 30)
        {
            timer_relic15 = 0;
            foreach (Unit unit in UnitManager.instance.armyUnitList)
            {
                if(unit.currentHP < unit.maxHP)
                {
                    unit.RecoverHP(Mathf.RoundToInt(unit.maxHP * 0.5f));
                }
            }
        }
    }

// 遗物16：【你喜欢驯鹿吗？】初始显示：驯鹿护士的治疗消耗降低 - 当前没有驯鹿，无需处理

// 遗物17：【反重力冲锋】重装骑士的冲锋伤害额外增加 3 层，再也不用担心冲锋不够多啦！
    // 按照遗物技能树的方式，只保留初始文本以理解，后面的描述不用写了
    // 重装骑士冲锋伤害 + 3
    // 【战局中生效】
    public void Relic17()
    {
        // Only cavaliers already in armyUnitList gain the +3 charge bonus.
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Cavalier cavalier = unit.gameObject.GetComponent<Cavalier>();
            if(cavalier != null)
            {
                cavalier.chargeBonus += 3;
            }
        }
    }

// 遗物18：【打铁蹲姿】步兵的生命值增加 200%，但是攻速降低 2s
    // 步兵生命值 + 200%但是攻速 - 2
    public void Relic18()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Soldier soldier = unit.gameObject.GetComponent<Soldier>();
            if(soldier != null)
            {
                // With basicHP 50 a soldier gains 100 max and current HP, and its attack cooldown
                // grows by 2 seconds.
                soldier.maxHP += Mathf.RoundToInt(soldier.basicHP * 2f);
                soldier.currentHP += Mathf.RoundToInt(soldier.basicHP * 2f);
                soldier.attackCooldown += 2;
            }
        }
    }

// 遗物20：【恶灵西域】初始显示：壮汉的攻击附加 3s 惊惧
    public void Relic20()
    {
    }

// 遗物21：【膨胀契约】格装装甲车部队中，受到降速的时间会完全无效
    // 格雷芬移速不受到任何影响
    public void Relic21()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Griffin griffin = unit.gameObject.GetComponent<Griffin>();
            if(griffin != null)
            {
                // Sets the addStealHeath flag on each Griffin already on the field.
                griffin.addStealHeath = true;
            }
        }
    }

// 遗物22：【暗火贪食】初始显示：使用专属特性回复生命、治疗后的恶魔类单位将获得额外10%最大生命值，持续时间30s
    // 恶魔基因回复生命值、国内卡2233级的杀伤回复等的比例回复生命，发射者和恶魔族部队将会获得最大生命值10%的回复，持续30s
    public void Relic22()
    {
    }

// 遗物23：【好的】初始显示：领地行动范围 + 1，所有偏远据点均已合法化 - 无影响
    public void Relic23()
    {
    }

// 遗物24：【新防线】初始显示：领地可以进行覆盖行动，所有偏远据点立即被你控制 - 无影响
    public void Relic24()
    {
    }

// 遗物25：【时尚光影】初始显示：所有偏远据点立即被你控制
    // 开场立即控制全场的中立据点
    public void Relic25()
    {
        foreach (Mine mine in GameManager.Instance.mineList)
        {
            // Each active mine in GameManager's list becomes occupied; null or inactive entries
            // are skipped.
            if(mine != null && mine.gameObject.activeSelf)
            {
                mine.TurnToOccupied();
            }
        }
    }

// 遗物26：【破坏之雷】当前和之后回合中，敌方的箭塔和地方基地的攻击力 - 60%
    // 箭塔和基地攻击力-60%
    public void Relic26()
    {
        foreach (Unit tower in GameManager.Instance.enemyTower)
        {
            if(tower != null)
            {
                // Attack drops by the floored 60%: 17 becomes 17 - 10 = 7. It applies once, to the
                // towers and base present at activation.
                tower.currentAtk -= Mathf.Floor(tower.currentAtk * 0.6f);
            }
        }
        GameManager.Instance.enemyBase.currentAtk -= Mathf.Floor(GameManager.Instance.enemyBase.currentAtk * 0.6f);
    }

// 遗物27：【野蛮侵扰】击败敌人后部队回复生命时，远程部队的攻击增加 50%，但生命值将降低 90%
    // 击败敌人回血时，远程部队的攻击力+50%并且只降低90%的血量
    public void Relic27()
    {
        // UnitManager's ranged bonuses move by +0.5 attack and -0.9 HP; units already on the field
        // are patched directly in the loop.
        UnitManager.instance.atkBonus_Range += 0.5f;
        UnitManager.instance.hpBonus_Range -= 0.9f;
        // 场上已存在部队的属性修改
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            if(!unit.melee)
            {
                unit.currentAtk += Mathf.RoundToInt(unit.currentAtk * 0.5f);
                // Ranged units keep a rounded tenth of their HP, floored at 1: 45 max HP becomes 4
                // (4.5 rounds to even), 30 current HP becomes 3, 8 becomes 1.
                unit.maxHP = Mathf.RoundToInt(unit.maxHP * 0.1f);
                if(unit.maxHP <= 1) unit.maxHP = 1;
                unit.currentHP = Mathf.RoundToInt(unit.currentHP * 0.1f);
                if(unit.currentHP <= 1) unit.currentHP = 1;
            }
        }
    }

// 遗物28：【重卫优网】击败敌人后部队回复生命时，近战部队的生命值额外增加 4，但是远程部队的生命回复会降低 60%
    // 近战部队获得额外装甲3点
    public void Relic28()
    {
        // Raises UnitManager's melee armour bonus and gives each melee unit now on the field 3
        // armour.
        UnitManager.instance.armourBonus_Melee += 3;
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            if(unit.melee)
            {
                unit.armour += 3;
            }
        }
    }

// 遗物29：【无形之风】在第 1 列太阳大道的所有格子上部署 Lv0 重装骑士
    // 太阳大道上一列自动部署重装骑士，每30秒一次
    float timer_relic29;

    public void Relic29()
    {
        // 在第一列每个格子的前方部署重装
        foreach (Cell cell in CellManager.Instance.cells)
        {
            // Every cell with lineX 1 gets one cavalier spawned 1.1 world units to its left.
            if(cell.lineX == 1)
            {
                Vector3 cellPosition = new Vector3();
                cellPosition = cell.transform.position;
                cellPosition.x -= 1.1f;
                UnitManager.instance.SpawnArmyUnit(cavalier, cellPosition);
            }
        }
    }

    public void Relic29_Update()
    {
        // Repeats the Relic29 spawn every 30 seconds while active; the first wave comes from the
        // one-off call at activation.
        timer_relic29 += Time.deltaTime;
        if(timer_relic29 >= 30)
        {
            timer_relic29 = 0;
            Relic29();
        }
    }

// 遗物30：【灰潮】初始获得：3000灰烛
    public void Relic30()
    {
        GoldManager.Instance.AddGold(3000);
        // 战局开始直接获得灰烛
    }

// 遗物31：【灰潮II】初始获得：4000灰烛
    // 战局开始直接获得灰烛
    public void Relic31()
    {
        GoldManager.Instance.AddGold(4000);
    }

// 遗物33：【红色电气呼吁】初始显示：使用专属特性回复生命后的矮人族部队将会获得 + 20% 攻击力，持续时间 10s
    public void Relic33()
    {
    }

// 遗物34：【破产契约】小镇中心额外获得 50% 数量加成，并且你的产出建筑数量增加到 60 个，不可再取消待产！
    // 额外获得50%数量加成，产出建筑数量 + 6，不能再取消生产了
    // 小镇中心的数量加成分为两部分，一部分跟光谱探测仪一样，会增加其他建筑的数量加成，另一部分是额外的数量加成。这个遗物两者都有，增加其他建筑的数量加成用另外的变量存储这个20%
    public void Relic34()
    {
        // addPercent is assigned rather than added, so a second copy leaves it at 0.5; AllRefresh
        // then recomputes the buildings.
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            TownCenter townCenter = building.GetComponent<TownCenter>();
            if(townCenter != null)
            {
                townCenter.addPercent = 0.5f;
            }
        }
        BuildingManager.instance.AllRefresh();
        foreach (Building building in CardShopManager.instance.buildingList)
        {
            // Town centre entries, matched by the name key BuildingName_12, switch to their
            // alternate description keys in both lists.
            if(building != null && building.nameKey == "BuildingName_12")
            {
                building.cardDescKey = "BuildingCardDesc_12_0";
                building.specialDescKey = "BuildingSpecialDesc_12_0";
            }
        }
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            if(building != null && building.nameKey == "BuildingName_12")
            {
                building.cardDescKey = "BuildingCardDesc_12_0";
                building.specialDescKey = "BuildingSpecialDesc_12_0";
            }
        }
    }

// 遗物35：【金色演算法】初始显示：使用过自主生产部件的建筑将会获得为其配置的更强大的超频效果 - 这玩意是在超频的逻辑里
    // 如果这个建筑自主生产部件，每回合开始的固定超频效果会额外重置并且额外执行一次
    public void Relic35()
    {
        // 超频是在Building的Overdrive()方法里被调用的
    }

// 遗物36：【月光禁令】初始显示：数量邻接不再考虑相同建筑的数量
    public void Relic36()
    {
        // Only triggers a full building refresh.
        BuildingManager.instance.AllRefresh();
    }

// 遗物37：【矮人速烤】初始显示：矮人建筑的产出时间短 10% - 在计算生产时间的地方进行修改
    public void Relic37()
    {
    }

// 遗物38：【血祭汲灵】初始显示：使用专属特性回复生命后的恶魔类单位将会获得 + 20% 攻击力，持续时间 30s
    public void Relic38()
    {
    }

// 遗物39：【渴血】初始显示：每当占领偏远据点立即回复 10 点生命，击败敌方单位额外回复 10 点生命
    public void Relic39()
    {
    }

// 遗物40：【密林互助】初始显示：慌乱妖精在军备店可以卖保幼激素的配方，使用保幼激素改造建筑，将使得你的"数量邻接增幅"中的产出建筑考虑邻接建筑种族 - 激素妖精特供
    public void Relic40()
    {
    }

// 遗物41：【彩虹暗袭】初始显示：指挥官的攻击会触发火焰转移 - 激素妖精特供
    public void Relic41()
    {
    }

// 遗物42：【粉色转移】初始显示：建筑的产出时间短无视任何影响，煌能塔则会额外转移一次火焰打击 - 激素妖精特供
    public void Relic42()
    {
    }

// 遗物43：【面包和蛊蛊】初始显示：产出建筑每积累 2 个来自非本族部署的灰烛，产出时间减短，时间也触发数量邻接
    public void Relic43()
    {
        // Only triggers a full building refresh.
        BuildingManager.instance.AllRefresh();
    }
// 遗物45：【奢靡作风】初始显示：只与 III+ 级的建筑产生数量邻接，III级的数量邻接给予的灰烛翻倍
    // 商店中只会出现III级及以上的建筑
    public void Relic45()
    {
        // Builds a new list of rarity 3 and above in the same order and swaps it in, so lower
        // rarities leave the shop pool.
        List<Building> buildingList = new List<Building>();
        foreach (Building building in CardShopManager.instance.buildingList)
        {
            if(building.rare >= 3) buildingList.Add(building);
        }
        CardShopManager.instance.buildingList = buildingList;
    }

// 遗物47：【冷酷眼神】初始显示：出售I和II级产出建筑的灰烛回报变为购买价格的 50%，且回收生命值小于等于50%的建筑可以获得这个回报
    // 卖一级和二级建筑均使得50%的建筑购买价格
    public void Relic47()
    {
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            if(building.rare <= 2)
            {
                // Sale value becomes goldCost / 2 for rarity 1 and 2 buildings, e.g. 80 gives 40;
                // banks show their sale value plus totalDeposit.
                building.sellPrice = building.goldCost / 2;
                building.sellPriceText.text = "+" + building.sellPrice + "<sprite=0>";
                
                Bank bank = building.GetComponent<Bank>();
                if(bank != null)
                {
                    bank.sellPriceText.text = "+" + (bank.sellPrice + bank.totalDeposit) + "<sprite=0>";
                }
            }
        }
    }

// 遗物48：【投机性股票】初始显示：当前持有 灰烛，5min 后兑换为当前灰烛的 5 倍。包括本身。
    // 【战局中生效】
    public void Relic48()
    {
        // The whole balance, or 0 if it is negative, is taken now and held in gold_relic48.
        gold_relic48 = GoldManager.Instance.currentGold;
        if(gold_relic48 < 0) gold_relic48 = 0;
        GoldManager.Instance.SubGold(gold_relic48); // 先背锅
    }
    
    float timer_relic48;
    int gold_relic48;
    bool relic48_done = false;

    public void Relic48_Update()
    {
        // relic48_done limits the payout to once: 800 gold taken at activation returns as 4000
        // after 300 seconds of active GameScene time.
        if(relic48_done) return;

        timer_relic48 += Time.deltaTime;
        if(timer_relic48 >= 300)
        {
            GoldManager.Instance.AddGold(gold_relic48 * 5);
            relic48_done = true;
        }
    }

// 遗物49：【通货膨胀】每过 20 秒，每个没有建造建筑的 V 级格子，产出 10 个灰烛
    float timer_relic49;

    public void Relic49_Update()
    {
        // Every 20 seconds each open cell without a building pays 10 gold and shows a floating
        // number at that cell.
        timer_relic49 += Time.deltaTime;
        if(timer_relic49 >= 20)
        {
            foreach (Cell cell in CellManager.Instance.cells)
            {
                if(cell.isOpen && cell.currentCellBuilding == null)
                {
                    GoldManager.Instance.AddGold(10, false);

                    // 灰烛飘字
                    string text = "+" + 10 + "<sprite=0>";
                    ProduceNumberController.instance.SpawnProduceText(text, cell.transform.position);
                }
            }
            timer_relic49 = 0;
        }
    }

// 遗物52：【狡黠鼓舞】初始显示：领地开始接管冒险时，英雄获 1000 灰烛
    public void Relic52()
    {
    }

// 遗物53：【易燃物】初始显示：发射者和火焰法师的攻击促发自己的火焰转移
// 遗物54：【辛香料】初始显示：发射者提供攻击时使得火焰堆叠数 + 1
// 遗物55：【蜘蛛分身术】初始显示：弩炮无视装甲，攻速固定变更为 3.333s - 军备师特供

    public void Relic55()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            CrossBow crossBow = unit.gameObject.GetComponent<CrossBow>();
            if(crossBow != null)
            {
                crossBow.antiArmour = false;
                // MasteryManager has its own CheckRelicActive, separate from this class. If it
                // reports 55 the cooldown is divided by 1.5, otherwise by 3: 3 seconds becomes 2
                // or 1. Armour piercing is switched off either way.
                if(MasteryManager.instance.CheckRelicActive(55))
                    crossBow.attackCooldown /= 1.5f;
                else
                    crossBow.attackCooldown /= 3;
            }
        }
    }

// 遗物56：【低射炮】初始显示：弩炮的攻击范围缩小至 2.5m，且将带上一门低射炮，使得你们的弩炮攻击力 + 1.5 - 军备师特供

    public void Relic56()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            CrossBow crossBow = unit.gameObject.GetComponent<CrossBow>();
            if(crossBow != null)
            {
                // Range is set to 1.3 or 2.5 depending on MasteryManager, and attack rises by 1.5
                // times basicAtk, e.g. a base of 4 adds 6.
                if(MasteryManager.instance.CheckRelicActive(56))
                    crossBow.SetAttackRange(1.3f);
                else
                    crossBow.SetAttackRange(2.5f);

                crossBow.currentAtk += crossBow.basicAtk * 1.5f;
            }
        }
    }

// 遗物57：【金钱鼠尾草】初始显示：队伍的回复类一次性技能获得数量翻倍的效果 

// 遗物58：【凤凰之姿】初始显示：位于相邻格子（包括对角）内倒下的部队将在在 Ballasel Thicket 复活（复活 10s 后将阻止相应功能，不可被改变） 

// 遗物59：【痛禁】初始显示：不再会有敌人拿着鬼怪喷子进入战局

// 遗物60：【邪恶裤衩】初始显示：驯鹿护士的攻击范围增加 1/2 ，治疗吟唱任务重复执行的次数 - 1
    public void Relic60()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Priest priest = unit.gameObject.GetComponent<Priest>();
            if(priest != null)
            {
                // Stopping distance grows with the range, so priests halt at the longer reach
                // instead of closing in.
                priest.attackRange += 7.5f;
                priest.navMeshAgent.stoppingDistance += 7.5f;
            }
        }
    }

// 遗物61：【地球巨响】初始显示：驯鹿护士的群体治疗的半径增加 50%
    // 驯鹿治疗范围 + 50%
    // 群体治疗的半径并不是攻击范围，而是读表的时候读到的半径

// 遗物62：【精服甲壳】初始显示：熔岩蠕虫拥有攻击穿透，且防御力 + 5% - 军备师特供
    // 熔岩攻击穿透+5%

    public void Relic62()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Lemure lemure = unit.gameObject.GetComponent<Lemure>();
            // CheckRelicActive(62) is already true here because ExecuteRelicEffect activates the
            // relic before invoking this method.
            if(lemure != null && instance.CheckRelicActive(62))
            {
                lemure.antiArmour = true;
                lemure.armour += 5;
            }
        }
    }

// 遗物65：【小意恶魔】初始显示：boom的攻击力翻倍
    public void Relic65()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Imp imp = unit.gameObject.GetComponent<Imp>();
            if(imp != null && instance.CheckRelicActive(65))
            {
                // Adds basicAtk once, so a base of 8 adds 8.
                imp.currentAtk += imp.basicAtk;
            }
        }
    }

// 遗物66：【以眼还眼】初始显示：boom的爆炸会引燃范围内的敌人
    // boom爆炸的攻击力 + 50%
    public void Relic66()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Imp imp = unit.gameObject.GetComponent<Imp>();
            if(imp != null && instance.CheckRelicActive(66))
            {
                // Adds half of basicAtk, so a base of 8 adds 4.
                imp.currentAtk += imp.basicAtk * 0.5f;
            }
        }
    }

// 遗物67：【循车对流】初始显示：boom的爆炸会袭击场上的每一个方块会产生 10 倍伤害
    // boom爆炸每个方块产生 10 倍伤害
    public void Relic67()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Imp imp = unit.gameObject.GetComponent<Imp>();
            if(imp != null && instance.CheckRelicActive(67))
            {
                // Adds ten times basicAtk, so a base of 8 adds 80.
                imp.currentAtk += imp.basicAtk * 10;
            }
        }
    }

// 遗物68：【炸弹踢】初始显示：恶灵怪速建筑推动速度 + 50%
    public void Relic68()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            LivingBomb livingBomb = unit.gameObject.GetComponent<LivingBomb>();
            if(livingBomb != null)
            {
                // Speed is set, not added: 3.5 when MasteryManager reports 68, otherwise 2.1.
                if(MasteryManager.instance.CheckRelicActive(68))
                    livingBomb.SetSpeed(3.5f);
                else
                    livingBomb.SetSpeed(2.1f);
            }
        }
    }

// 遗物69：【厚岩砾】初始显示：恶灵怪速貌似无法被华为穿透 - 军备师特供
    // 恶灵怪防止被华为穿透
    public void Relic69()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            LivingBomb livingBomb = unit.gameObject.GetComponent<LivingBomb>();
            if(livingBomb != null)
            {
                // Gives 100 armour to each living bomb now on the field.
                livingBomb.armour += 100;
            }
        }
    }

// 遗物75：【忧虑之情】初始显示：恶魔蟾蜍拥有软软的身体 - 军备师特供
    // 恶魔蛤蟆没有装甲
    public void Relic75()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Toad toad = unit.gameObject.GetComponent<Toad>();
            if(toad != null)
            {
                // Armour goes to 0 while max and current HP each gain basicHP.
                toad.armour = 0;
                toad.maxHP += toad.basicHP;
                toad.currentHP += toad.basicHP;
            }
        }
    }

// 遗物80：魅魔的攻击不再吸血，但可以连击 - 军备师特供
    // 魅魔无法吸血变为连击
    public void Relic80()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Succubus succubus = unit.gameObject.GetComponent<Succubus>();
            if(succubus != null)
            {
                // Lifesteal is turned off and the special description cleared; the cooldown is
                // then set to 0 or 1 depending on MasteryManager.
                succubus.stealHealth = false;
                succubus.specialDescKey = null;
                
                if(MasteryManager.instance.CheckRelicActive(80))
                    succubus.attackCooldown = 0f;
                else
                    succubus.attackCooldown = 1f;
            }
        }
    }

// 遗物90：【复仇武副】初始显示：保安的攻击力和防御值会根据比例额外增加，增加值为保安自己的生命上限的 50% - 军备师特供
    // 保安会按照自己最大生命值的50%额外获得攻击力
    public void Relic90()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Security security = unit.gameObject.GetComponent<Security>();
            if(security != null)
            {
                // Attack rises by half of maxHP at activation, e.g. 120 max HP adds 60; later HP
                // changes do not update it.
                security.currentAtk += security.maxHP * 0.5f;
            }
        }
    }

// 遗物91：【谎训虫子药】初始显示：保安对恶魔无效的加成倍率增加 - 军备师特供
    // 保安会按照自己最大生命值的50%额外获得装甲
    public void Relic91()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Security security = unit.gameObject.GetComponent<Security>();
            if(security != null)
            {
                // Armour rises by half of maxHP at activation, e.g. 120 max HP adds 60.
                security.armour += security.maxHP * 0.5f;
            }
        }
    }

// 遗物92：【手持机上】初始显示：隐藏
    // 枪手生命值降低，攻速提高
    public void Relic92()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Gunner gunner = unit.gameObject.GetComponent<Gunner>();
            if(gunner != null)
            {
                if(MasteryManager.instance.CheckRelicActive(92))
                {
                    // Example: basicHP 40 and maxHP 40 leave max 20, and current 35 is clamped to
                    // 20; the two branches differ only in the cooldown they set.
                    gunner.maxHP -= gunner.basicHP * 0.5f;
                    if(gunner.maxHP < 1) gunner.maxHP = 1;
                    if(gunner.currentHP > gunner.maxHP) gunner.currentHP = gunner.maxHP;
                    gunner.attackCooldown = 0.33f;
                }
                else
                {
                    gunner.maxHP -= gunner.basicHP * 0.5f;
                    if(gunner.maxHP < 1) gunner.maxHP = 1;
                    if(gunner.currentHP > gunner.maxHP) gunner.currentHP = gunner.maxHP;
                    gunner.attackCooldown = 0.5f;
                }
            }
        }
    }

// 遗物93：【武器伸缩性】初始显示：枪手的手雷每隔 5s 爆炸一次
    // 枪手手雷持续时间缩小到5秒
    public void Relic93()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Gunner gunner = unit.gameObject.GetComponent<Gunner>();
            if(gunner != null && MasteryManager.instance.CheckRelicActive(93))
            {
                // Applies only when MasteryManager reports 93; otherwise gunners are left
                // unchanged.
                gunner.grenadeTime = 5;
            }
        }
    }

// 遗物98：【氩气灌注】初始显示：火焰法师拥有蓝色火焰 - 军备师特供
    public void Relic98()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Flamethrower flamethrower = unit.gameObject.GetComponent<Flamethrower>();
            if(flamethrower != null)
            {
                // Swaps each flamethrower's bullet to its blue prefab.
                flamethrower.bulletPrefab = flamethrower.bulletPrefab_Blue;
            }
        }
    }

// 遗物99：【迫击炮弹】初始显示：火焰法师拥有 200% 攻击力 - 部队本身的属性改动
    public void Relic99()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Flamethrower flamethrower = unit.gameObject.GetComponent<Flamethrower>();
            if(flamethrower != null)
            {
                // Adds twice basicAtk, so a base of 5 adds 10.
                flamethrower.currentAtk += flamethrower.basicAtk * 2;
            }
        }
    }

// 遗物101：【激流冲浪】初始显示：缩小扫描器的攻击模式，使得它变为近战 - 军备师特供
    // 缩小扫描仪攻击距离为近战
    public void Relic101()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Scout scout = unit.gameObject.GetComponent<Scout>();
            if(scout != null)
            {
                // Scouts become melee at range 0.8, gain basicHP on max and current HP, and double
                // their armour.
                scout.melee = true;
                scout.SetAttackRange(0.8f);
                scout.maxHP += scout.basicHP;
                scout.currentHP += scout.basicHP;
                scout.armour += scout.armour;
            }
        }
    }

// 遗物103：【激光熏陶】初始显示：加特林机枪发射激光线 - 军备师特供

    // 修改加特林预制体为激光
    public void Relic103()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Gatling gatling = unit.gameObject.GetComponent<Gatling>();
            if(gatling != null)
            {
                // Swaps each gatling's bullet to its laser prefab.
                gatling.bulletPrefab = gatling.Lazer;
            }
        }
    }

// 遗物106：【牛角包】初始显示：发射器的攻击速度增加 200% - 军备师特供
    // 发射器的攻击速度会翻倍的
    public void Relic106()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Helicopter helicopter = unit.gameObject.GetComponent<Helicopter>();
            if(helicopter != null)
            {
                // The cooldown is set to 0.5 when MasteryManager reports 106, otherwise to 1.
                if(MasteryManager.instance.CheckRelicActive(106))
                    helicopter.shootCD = 0.5f;
                else
                    helicopter.shootCD = 1;
            }
        }
    }

// 遗物109：【咆哮】初始显示：火神扫雷将会每隔 5s 喷吐一个范围 4 的震荡攻击 - 军备师特供

    // 火神冲锋器的攻击速度是每10秒，现在每5秒
    public void Relic109()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            Mecha mecha = unit.gameObject.GetComponent<Mecha>();
            if(mecha != null)
            {
                // The quake interval is set to 5 when MasteryManager reports 109, otherwise to 10.
                if(MasteryManager.instance.CheckRelicActive(109))
                    mecha.quakeTime = 5;
                else
                    mecha.quakeTime = 10;
            }
        }
    }

// 遗物110：【守财暴君】金融机构的储量增加 1000 - 军备师特供
    // 金融中心储量 + 1000，储量 + 1
    public void Relic110()
    {
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            VaultofGreed vault = building.GetComponent<VaultofGreed>();
            if(vault != null)
            {
                // Each placed vault gains 1001 soul capacity.
                vault.soulLimit += 1001;
            }
        }
    }

// 遗物111：【魂汤系统】各个导魂管的建造费用降低为 0 - 军备师特供

    // 魂导管不花钱
    public void Relic111()
    {
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            SoulConduit soulConduit = building.GetComponent<SoulConduit>();
            if(soulConduit != null)
            {
                // Soul conduits become free both as placed buildings and as shop entries.
                soulConduit.goldCost = 0;
            }
        }

        foreach (Building building in CardShopManager.instance.buildingList)
        {
            SoulConduit soulConduit = building.GetComponent<SoulConduit>();
            if(soulConduit != null)
            {
                soulConduit.goldCost = 0;
            }
        }
    }

// 遗物115：【助力】初始显示：建筑支援的额外速度变为额外 20% 的产出速度（速度写清楚）
    // 建筑支援不会额外加速1.3%，而是增加20%的速度
    public void Relic115()
    {
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            DefiledTree defiledTree = building.GetComponent<DefiledTree>();
            if(defiledTree != null)
            {
                // Enables surging on each placed DefiledTree.
                defiledTree.canSurge = true;
            }
        }
    }

// 遗物123：【不饿两顿】初始显示：所有恶魔建筑内的灵魂全部清空，并按每点灵魂 2 灰烛的比例转化为灰烛。
    // 吃恶魔建筑的灵魂，转化比例 1 : 2
    public void Relic123()
    {
        // Souls from race-2 buildings are summed, cleared and paid at 2 gold each: 35 and 20 souls
        // give 110 gold.
        int drainedSouls = 0;
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            if(building != null && building.race == 2)
            {
                drainedSouls += building.currentSoul;
                building.currentSoul = 0;
                building.UpdateSoulText();
            }
        }

        GoldManager.Instance.AddGold(drainedSouls * 2);
    }

// 遗物124：【头脑风暴】初始显示：立即发动五次建筑支援
    // 立即发动5次建筑支援技能
    public void Relic124()
    {
        if(portalManager != null)
        {
            // Five surges back to back; nothing happens if portalManager is unassigned.
            portalManager.AllBuildingsSurge();
            portalManager.AllBuildingsSurge();
            portalManager.AllBuildingsSurge();
            portalManager.AllBuildingsSurge();
            portalManager.AllBuildingsSurge();
        }
    }

// 遗物125：【冰封千里】永久 5min 冒险时间，然后之后每 1min 增加 0.5min - 军备师特供
float timer_relic125;

    public void Relic125()
    {
        if(portalManager != null)
        {
            // The requirement drops by 5 but not below 15, and this relic's timer restarts.
            portalManager.requireTime -= 5;
            if(portalManager.requireTime < 15) portalManager.requireTime = 15;
            timer_relic125 = 0;
            portalManager.UpdateTimeText();
        }
    }
    
    public void Relic125_Update()
    {
        // Adds 0.5 every 60 seconds: 30 becomes 25 at activation, then 25.5 after one minute and
        // 26 after two.
        timer_relic125 += Time.deltaTime;
        if(timer_relic125 >= 60)
        {
            timer_relic125 = 0;
            portalManager.requireTime += 0.5f;
            portalManager.UpdateTimeText();
        }
    }


// 遗物127：【瓦格雷夫的毒牙】每隔 1min 缩小 1min 冒险时间
    float timer_relic127;

    public void Relic127()
    {
        if(portalManager != null)
        {
            // The requirement rises by 5 and this relic's timer restarts.
            portalManager.requireTime += 5;
            timer_relic127 = 0;
            portalManager.UpdateTimeText();
        }
    }
    
    public void Relic127_Update()
    {
        timer_relic127 += Time.deltaTime;
        if(timer_relic127 >= 60)
        {
            timer_relic127 = 0;
            // Subtracts 1 every 60 seconds, floored at 10; the time label is rewritten every frame
            // regardless.
            portalManager.requireTime -= 1f;
            if(portalManager.requireTime < 10) portalManager.requireTime = 10;
        }
        portalManager.UpdateTimeText();
    }

// 遗物133：【钻石学院】训练学院的输入成本和输出部件翻倍
    // 训练学院成本翻倍
    public void Relic133()
    {
        foreach (Building building in CardShopManager.instance.buildingList)
        {
            if(building != null)
            {
                TrainingAcademy academy = building.GetComponent<TrainingAcademy>();
                if(academy != null)
                {
                    // Input cost and output parts are doubled by adding each to itself; shop
                    // entries get the new card key while placed academies get the resolved special
                    // text.
                    academy.basicInputCost += academy.basicInputCost;
                    academy.produceParts += academy.produceParts;
                    academy.cardDescKey = "BuildingCardDesc_79_0";
                }
            }
        }
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            if(building != null)
            {
                TrainingAcademy academy = building.GetComponent<TrainingAcademy>();
                if(academy != null)
                {
                    academy.basicInputCost += academy.basicInputCost;
                    academy.produceParts += academy.produceParts;
                    academy.specialDescText = LanguageDynamic.CombineText("BuildingCardDesc_79_0");
                }
            }
        }
    }

// 遗物134：【工程定制】工程师清扫他方建筑时获得的灰烛翻倍
    // 工程师获得灰烛翻倍
    public void Relic134()
    {
        foreach (Building building in CardShopManager.instance.buildingList)
        {
            if(building != null && building.nameKey == "BuildingName_77")
            {
                // Entries with the name key BuildingName_77 switch card description in both lists.
                building.cardDescKey = "BuildingCardDesc_77_0";
            }
        }
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            if(building != null && building.nameKey == "BuildingName_77")
            {
                building.cardDescKey = "BuildingCardDesc_77_0";
            }
        }
    }

// 遗物135：【知识与力量】超频建筑上限 + 6，并且超频时只运行一次固定超频效果 - 军备师特供
    // 超频上限 + 6，超频时只运行一次固定超频效果
    public void Relic135()
    {
        // Adds 6 overdrive slots, and buildings already overdriven go back to their basic produce
        // speed.
        BuildingManager.instance.MaxOverdriveBuildings += 6;
        BuildingManager.instance.UpdateOverdriveText();
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            if(building.isOverdrive)
                building.realProduceSpeed = building.basicProduceSpeed;
        }
    }

// 遗物137：【矮人钢厂】超频上限 + 6 - 军备师特供
    // 超频上限 + 6
    public void Relic137()
    {
        // Adds 6 overdrive slots and refreshes their label.
        BuildingManager.instance.MaxOverdriveBuildings += 6;
        BuildingManager.instance.UpdateOverdriveText();
    }

// 遗物138：【煤炉子】每过 20 秒，自主生产部件建筑增加 1 / 100 部件上限的部件 - 军备师特供
    float timer_relic138;

    // 每20秒生产部件上限1/100的部件
    public void Relic138_Update()
    {
        timer_relic138 += Time.deltaTime;
        if(timer_relic138 >= 20f)
        {
            timer_relic138 = 0;
            // Integer division: a limit of 250 adds 2 parts every 20 seconds, and a limit under
            // 100 adds nothing.
            PartsManager.instance.AddParts(PartsManager.instance.currentPartsLimit / 100);
        } 
    }

// 遗物144：【帝国补偿费】自主生产部件建筑自动生产 和 格子自动生产灰烛 的功能失效，而你的所有部件将自动转化为部件上限和灰烛。

    // 部件全部转化为部件上限和灰烛
    // 【战局中生效】
    public void Relic144()
    {
        // All parts move into the limit and into gold one for one: 300 parts leave 0 parts, limit
        // +300, gold +300.
        int partsNum = PartsManager.instance.currentPartsAmount;
        PartsManager.instance.SubParts(partsNum);
        PartsManager.instance.AddPartsLimit(partsNum);
        GoldManager.Instance.AddGold(partsNum);
    }

// 遗物145：【甜点】已持有的、正处于关闭状态的建筑除了自动生产外，其他功能正常 - 军备师特供

    // 关闭的建筑以一半速度产出
    public void Relic145()
    {
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            if(building != null && building.isShutdown)
            {
                // Shut-down buildings run at half their basic speed; running ones keep their
                // current value.
                building.realProduceSpeed = building.basicProduceSpeed * 0.5f;
            }
        }
    }

// 遗物148：【力拔山式】兵站则会变为保温杯，当场上存在兵站时开增幅，没有时则不加速
    public void Relic148()
    {
    }

// 遗物149：【游牧文明】重新探索按钮免费（初始），并且每次重新探索开 1 个格子

    // 重新抽取按钮免费，每次使用+1格
    public void Relic149()
    {
        // The cost becomes 1; the reroll doubling still applies afterwards unless relic 155 is
        // active.
        currentRerollCost = 1;
        UpdateCostText();
    }

// 遗物150：【命运的赌徒】指挥官现在可以附带倾囊技能 - 军备师特供
    // BaseQCommand.cs这个类里预写好了相关内容，Bet和Roll用于奖励菜单
    // 指挥官可以带倾囊技能
    [HideInInspector]
    public bool relic_150_Ready;

    public void Relic150()
    {
        // Only sets the flag; nothing in this class reads it.
        relic_150_Ready = true;
    }

// 遗物151：【信赖之门】立即抽取 3 次随机遗物 
    public void Relic151()
    {
        // Nothing happens past 30 active relics. Each draw is executed before the next, so it
        // joins selectedRelics and later draws skip it; each draw may run another relic's effect
        // method.
        if(activeRelics.Count > 30) return;

        Relic first = SelectRandomRelic();
        ExecuteRelicEffect(first);
        Relic second = SelectRandomRelic();
        ExecuteRelicEffect(second);
        Relic third = SelectRandomRelic();
        ExecuteRelicEffect(third);
    }

// 遗物152：【无盾者】初始显示：部队的装甲设置为 0，但是可以在第一次受到攻击时抵挡部分伤害，若每次受到远近攻击会降低 10% 伤害，抽盾后装甲为 +10% 降伤继续叠加
    // 部队装甲置为0
    public void Relic152()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            // Every army unit now on the field has its armour set to 0.
            unit.armour = 0;
        }
    }

// 遗物153：【重盾者】初始显示：装甲为 0 的部队属性提升
    // 对于0装甲的部队，生命值加成 + 50%
    public void Relic153()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            if(unit.armour == 0)
            {
                // Only zero-armour units gain half of basicHP, so units zeroed earlier by Relic152
                // qualify.
                unit.maxHP += unit.basicHP / 2;
                unit.currentHP += unit.basicHP / 2;
            }
        }
    }

// 遗物155：【给你的耳光】初始显示：重新探索灰烛花费为固定的 500。
    public void Relic155()
    {
        // Fixed at 500; ClickRerollButton skips the doubling while 155 is active.
        currentRerollCost = 500;
        UpdateCostText();
    }

// 遗物157：【疾步如风】初始显示：来袭 4s 获得通知
    // 开场90秒警报
    public void Relic157()
    {
        // Moves the enemy spawner's timer back by 90 seconds.
        EnemySpawnerNew.instance.timer -= 90;
    }

// 遗物162：【便宜买卖】初始显示：使用重新部署的灰谭间时，灰烛花费降低的速度翻倍
    // 折扣的速度翻倍
    public void Relic162()
    {
        CardShopManager.instance.refreshCostReduceSpeed *= 2;
    }

// 遗物164：【手气不佳】初始显示：刷新遗物时直接清掉手中两张牌，花费为灰烛减少
    // 在第一次刷新前，直接再额外清掉两张牌
    // 【UI显示中生效】
    public void Relic164()
    {
        // Removes two cards from the shop at activation.
        CardShopManager.instance.RemoveCard();
        CardShopManager.instance.RemoveCard();
    }
// 遗物165：【纸面加成】初始显示：部队生命值 + 200%
    // 部队生命值 + 200%
    public void Relic165()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            // Each unit gains twice basicHP on max and current HP, and UnitManager's HP bonus
            // rises by 2.
            unit.maxHP += unit.basicHP *2;
            unit.currentHP += unit.basicHP *2;
        }
        UnitManager.instance.hpBonus += 2;
    }

// 遗物168：【频频拜访】初始显示：每次冒险撤退时，生成两条带绿通道的和平对话的分支 - 军备师特供
    // 每个主线回合增加两个和平对话
    [HideInInspector]
    public bool relic_168_Ready;

    public void Relic168()
    {
        // Only sets the flag; nothing in this class reads it.
        relic_168_Ready = true;
    }

// 遗物169：【卡牌收藏】初始显示：立即获得 3 次三级建筑的奖励
    // 立即获得三次三级建筑的奖励
    public void Relic169()
    {
        // Queues three rewards of the commander_1_3 building.
        rewardCardManager.AddRewardBuilding(commander_1_3, 3);
    }

// 遗物170：【吃建筑骨头】初始显示：部队生命值 + 100%
    // 部队生命值 + 100%
    public void Relic170()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            // Each unit gains its basicHP, rounded, on max and current HP, and UnitManager's HP
            // bonus rises by 1.
            unit.maxHP += Mathf.RoundToInt(unit.basicHP);
            unit.currentHP += Mathf.RoundToInt(unit.basicHP);
        }
        UnitManager.instance.hpBonus ++;
    }

// 遗物171：【滥发篡改】当前建筑灰烛花费 + 50%
    public void Relic171()
    {
        // Each dealt card's cost rises by half, e.g. 80 becomes 120, and the card is redrawn.
        CardShopManager.instance.card1.goldCost += CardShopManager.instance.card1.goldCost / 2;
        CardShopManager.instance.card1.UpdateCardUI();

        CardShopManager.instance.card2.goldCost += CardShopManager.instance.card2.goldCost / 2;
        CardShopManager.instance.card2.UpdateCardUI();

        CardShopManager.instance.card3.goldCost += CardShopManager.instance.card3.goldCost / 2;
        CardShopManager.instance.card3.UpdateCardUI();

        CardShopManager.instance.card4.goldCost += CardShopManager.instance.card4.goldCost / 2;
        CardShopManager.instance.card4.UpdateCardUI();
    }

// 遗物172：【危机感】永久缩短冒险时间为固定 10min
    // 冒险时间减为10分钟
    public void Relic172()
    {
        // Sets the requirement to 10 whatever its current value.
        portalManager.requireTime = 10;
    }

// 遗物173：【潜规则】重新部署的灰谭间有20%概率为免费重抽遗物，剩下的80%概率重抽遗物的价格变为250灰烛（基础）
    // 抽取按钮价格变为 250，每次抽取冒险时间缩短 1min
    public void Relic173()
    {
        // The cost becomes 250, and each reroll's doubling still applies unless relic 155 is
        // active.
        currentRerollCost = 250;
        UpdateCostText();
    }

// 遗物176：【二手货】所有格子解锁，冒险时间 + 6
    // 地图全格子解锁，冒险时间 + 6
    public void Relic176()
    {
        // Opens every closed cell, then adds 6 to the portal requirement.
        int closedCellCount = 0;
        foreach (Cell cell in CellManager.Instance.cells)
        {
            if(cell.isOpen == false)
            {
                closedCellCount += 1;
            }
        }
        CellManager.Instance.OpenCells(closedCellCount);
        portalManager.requireTime += 6;
    }

// 遗物177：【金黄节能灯】已登记的没有建造建筑的格子，每隔 20 秒产出 20 部件 - 军备师特供
    // 每20秒解锁的空格子生产20部件
    float timer_relic177;

    // update里调用
    public void Relic177_Update()
    {
        // Every 20 seconds each open cell without a building adds 20 parts and shows a floating
        // number at that cell.
        timer_relic177 += Time.deltaTime;
        if(timer_relic177 >= 20)
        {
            foreach (Cell cell in CellManager.Instance.cells)
            {
                if(cell.isOpen && cell.currentCellBuilding == null)
                {
                    PartsManager.instance.AddParts(20);

                    // 部件飘字
                    string text = "<color=#28FFEF>+" + 20 + "<sprite=7></color>";
                    ProduceNumberController.instance.SpawnProduceText(text, cell.transform.position);
                }
            }
            timer_relic177 = 0;
        }
    }

// 遗物178：【部队之心】场上部队攻击力 + 50%
    // 场上部队 + 50% 攻击值
    public void Relic178()
    {
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            // Each unit gains half its basicAtk, rounded, and UnitManager's attack bonus rises by
            // 0.5.
            unit.currentAtk += Mathf.RoundToInt(unit.basicAtk* 0.5f);
        }
        UnitManager.instance.atkBonus += 0.5f;
    }

// 遗物179：【部件黑市】部件花费和抬升均降低为 0，禁止呈现部件机制，维修自身建筑为灰烛替代，超频上限 +8
    // 禁止显示部件机制
    public void Relic179()
    {
        BuildingManager.instance.MaxOverdriveBuildings += 8;
        BuildingManager.instance.UpdateOverdriveText();
        // Scaling to zero hides the parts UI while leaving those objects active.
        parts_1.transform.localScale = Vector3.zero;
        parts_2.transform.localScale = Vector3.zero;
        parts_3.transform.localScale = Vector3.zero;
        parts_4.transform.localScale = Vector3.zero;
    }

// 遗物180：【修一修】超频上限 + 3，并且修复当前已经关闭的所有建筑
    // 超频上限 + 3，立即修复所有建筑
    public void Relic180()
    {
        BuildingManager.instance.MaxOverdriveBuildings += 3;
        BuildingManager.instance.UpdateOverdriveText();
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            if(building.isShutdown)
            {
                // Every shut-down building is switched back to running, after adding 3 overdrive
                // slots.
                building.TurnToRunning();
            }
        }
    }

// 遗物181：【仓库】超频上限 + 5，并且填充建设框中两个位置建筑
    // 超频上限 + 5
    public void Relic181()
    {
        BuildingManager.instance.MaxOverdriveBuildings += 5;
        BuildingManager.instance.UpdateOverdriveText();
        // Adds 5 overdrive slots, then removes two cards from the shop.
        CardShopManager.instance.RemoveCard();
        CardShopManager.instance.RemoveCard();
    }

// 遗物182：【氢氢者】初始显示：驯鹿城建筑获得 3 倍数量邻接
    public void Relic182()
    {
        foreach (Building building in CardShopManager.instance.buildingList)
        {
            // Entries with the name key BuildingName_76 switch card description in both lists.
            if(building != null && building.nameKey == "BuildingName_76")
            {
                building.cardDescKey = "BuildingCardDesc_76_0";
            }
        }
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            if(building != null && building.nameKey == "BuildingName_76")
            {
                building.cardDescKey = "BuildingCardDesc_76_0";
            }
        }
    }

// 遗物183：【狙击步枪】初始显示：电脑城建筑 + 25% 产出效率 - 军备师特供
    // buff描述详见asset	
    // BuildingCardDesc_78_0和BuildingCardDesc_78_1
    public void Relic183()
    {
        foreach (Building building in CardShopManager.instance.buildingList)
        {
            // Entries with the name key BuildingName_78 switch card description in both lists.
            if(building != null && building.nameKey == "BuildingName_78")
            {
                building.cardDescKey = "BuildingCardDesc_78_0";
            }
        }
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            if(building != null && building.nameKey == "BuildingName_78")
            {
                building.cardDescKey = "BuildingCardDesc_78_0";
            }
        }
    }

}

/*
 * Drives the gear storage screen and the gear displays around it. Opening a storage type sets
 * currentChosenType, and RefreshStorageUI rebuilds the card list from GearManager's list for that
 * type, sorts it by currentSortID, reselects a card and scrolls to it. ChooseGearCard and the
 * equip, unequip and favorite buttons then act on currentChosenGearCard. ShowGearTip composes a
 * tooltip from the gear's masteries, its relic set standing with the current commander and, in the
 * ChooseCommander scene, who equips it. Outside GameScene the commander comes from
 * CommanderSelection and slot icons are drawn, while inside GameScene it comes from
 * CommanderManager and result-screen cards are filled instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;

public class GearUIManager : MonoBehaviour
{
    public GameObject panel;
    public GameObject gearCardPrefab;
    public Transform contentParent;
    /// <summary>
    /// Card that the favorite, equip and unequip buttons act on; set by ChooseGearCard and by
    /// RefreshStorageUI, and null when nothing is selected.
    /// </summary>
    public GearCard currentChosenGearCard;
    public GearManager gearManager;
    //缓存所有创建出来的卡片，再刷新UI的时候将缓存删除
    public List<GameObject> spawnedCards = new List<GameObject>();
    //设备图标
    public List<Sprite> gearIcon_1 = new List<Sprite>();
    public List<Sprite> gearIcon_2 = new List<Sprite>();
    public List<Sprite> gearIcon_3 = new List<Sprite>();

    public GearSlotButton slot1;
    public GearSlotButton slot2;
    public GearSlotButton slot3;

    /// <summary>
    /// Selects which of GearManager's three lists and which commander slot RefreshStorageUI reads;
    /// a value other than 1 to 3 leaves the list empty and shows noGearText.
    /// </summary>
    public int currentChosenType = 1;
    //当前排序ID 1按时间 2按总分数 3按照是不是收藏
    public int currentSortID = 1;
    public GameObject noGearText;
    public GameObject gearTips;
    public TextMeshProUGUI gearTipText;
    public TextMeshProUGUI favoriteText;
    public TextMeshProUGUI fargmentCountText;
    /// <summary>
    /// Read only when RefreshStorageUI is called with shouldAutoSelectEquipped false, and reset to
    /// -1 at the end of every refresh, so it must be set right before that call.
    /// </summary>
    public int _lastDecomposedIndex = -1; // 添加一个私有字段来保存分解后的位置
    /// <summary>
    /// Assigned only while still null, so the first manager to wake stays the instance.
    /// </summary>
    [HideInInspector] public static GearUIManager instance { get; private set; }
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Outside GameScene the storage panel starts hidden with only the equip button shown;
        // inside it the result-screen cards are filled one frame later instead.
        if (SceneManager.GetActiveScene().name != "GameScene")
        {
            panel.gameObject.SetActive(false);
            equipButton.SetActive(true);
            unEquipButton.SetActive(false);
        }
        else
        {
            StartCoroutine(UpdateGameSceneCommanderGear());
        }

    }
    void Start()
    {
        // Draws the commander's three slot icons; it returns at once in GameScene.
        UpdateSlotUI();
    }
    //直接传入目前选中的Card 方便commandership等其他地方调取
    public void ChooseGearCard(GearCard card)
    {
        // A null card is ignored, leaving the previous selection and button states in place.
        if (card == null) return;
        currentChosenGearCard = card;
        UpdateFavoriteText(card);
        UpdateEquipButtons();
    }

    /// <summary>
    /// Rebuilds the card list for currentChosenType. With shouldAutoSelectEquipped true, the card
    /// whose gear is equipped in that slot by the chosen commander is selected; with false, the
    /// card at _lastDecomposedIndex, clamped to the new last index, is selected instead.
    /// </summary>
    public void RefreshStorageUI(bool shouldAutoSelectEquipped = true)
    {
        fargmentCountText.text = gearManager.fragmentCount.ToString();
        int equipedGearID = 0;
        //刷新之前先清除已缓存的
        foreach (var item in spawnedCards)
        {
            // Destroy takes effect only at the end of the frame, so the old cards remain under
            // contentParent for the rest of this frame.
            Destroy(item);
        }
        spawnedCards.Clear();
        // The chosen card was destroyed above; the loop below chooses again.
        currentChosenGearCard = null;
        List<Gear> gearlist = new List<Gear>();
        // Each type reads its own GearManager list and the matching currentGear slot of
        // CommanderSelection's chosen commander, whatever the active scene; equipedGearID stays 0
        // when that slot is empty.
        if (currentChosenType == 1)
        {
            gearlist = gearManager.gearList_Type1;
            if (CommanderSelection.instance.currentChosenCommander.currentGear_1 != null)
            {
                equipedGearID = CommanderSelection.instance.currentChosenCommander.currentGear_1.id;
            }
        }
        if (currentChosenType == 2)
        {
            gearlist = gearManager.gearList_Type2;
            if (CommanderSelection.instance.currentChosenCommander.currentGear_2 != null)
            {
                equipedGearID = CommanderSelection.instance.currentChosenCommander.currentGear_2.id;
            }
        }
        if (currentChosenType == 3)
        {
            gearlist = gearManager.gearList_Type3;
            if (CommanderSelection.instance.currentChosenCommander.currentGear_3 != null)
            {
                equipedGearID = CommanderSelection.instance.currentChosenCommander.currentGear_3.id;
            }
        }
        //如果没有保存任何节俭
        if (gearlist.Count <= 0)
        {
            noGearText.SetActive(true);
        }
        else
        {
            noGearText.SetActive(false);
        }
        //排序
        if (currentSortID == 1)
        {
            gearlist = SortGearsByTime(gearlist);
        }
        if (currentSortID == 2)
        {
            gearlist = SortGearsByScore(gearlist);
        }
        if (currentSortID == 3)
        {
            gearlist = SortGearsByFavorite(gearlist);
        }
        //生成并初始化
        int cardIndex_forStorage = -1;
        // In decomposition mode, removing the card at index 5 of six leaves five, so Mathf.Min(5,
        // 4) picks index 4, the new last card; removing index 2 picks the card that moved into
        // index 2.
        for (int i = 0; i < gearlist.Count; i++)
        {
            var gear = gearlist[i];
            var card = Instantiate(gearCardPrefab, contentParent);
            var gearCard = card.GetComponent<GearCard>();
            if (gearCard != null)
            {
                gearCard.gear = gear;
                gearCard.UpdateEquipStatus();
                if (shouldAutoSelectEquipped && equipedGearID == gear.id) //优先选中已装备的
                {
                    currentChosenGearCard = gearCard;
                    gearCard.isChosen = true;
                    cardIndex_forStorage = i;
                }
                // 如果是分解后刷新，则选中分解位置的卡片
                else if (!shouldAutoSelectEquipped && _lastDecomposedIndex != -1 && i == Mathf.Min(_lastDecomposedIndex, gearlist.Count - 1))
                {
                    currentChosenGearCard = gearCard;
                    gearCard.isChosen = true;
                    cardIndex_forStorage = i;
                }
            }
            // Every instantiated object is tracked, even one without a GearCard, so the next
            // refresh destroys it.
            spawnedCards.Add(card);
        }
        // 重置分解位置记录
        _lastDecomposedIndex = -1;
        if (cardIndex_forStorage != -1)
        {
            //协程执行卡片滚动到可见的位置上
            StartCoroutine(ScrollToSelectedCard(cardIndex_forStorage, 2));
        }

        // currentChosenGearCard is null when nothing was reselected.
        UpdateFavoriteText(currentChosenGearCard);
        UpdateEquipButtons();
    }
    /// <summary>
    /// Scrolls so the card at cardIndex comes into view, assuming the cards are spaced evenly along
    /// the content. The index maps linearly onto the normalized position, from 1 for the first card
    /// to 0 for the last.
    /// </summary>
    private IEnumerator ScrollToSelectedCard(int cardIndex, int delayFrames = 1)
    {
        // 等待若干帧确保所有UI元素完成布局计算
        for (int i = 0; i < delayFrames; i++)
        {
            yield return null;
        }

        ScrollRect scrollRect = contentParent.GetComponentInParent<ScrollRect>();
        if (scrollRect == null)
        {
            Debug.Log("ScrollRect not found in parent hierarchy!");
            yield break;
        }

        // 如果content中只有一个项目（或者为空），直接设置为顶部（1.0f）
        if (spawnedCards.Count <= 1)
        {
            scrollRect.verticalNormalizedPosition = 1f;
            yield break;
        }

        // 计算目标位置 (0.0f=底部, 1.0f=顶部)
        // 注意：Unity的垂直归一化位置中0是底部，1是顶部，需要反转索引计算
        float targetNormalizedPosition = 1f - (float)cardIndex / (spawnedCards.Count - 1);
        targetNormalizedPosition = Mathf.Clamp01(targetNormalizedPosition);

        // 应用滚动
        if (scrollRect.vertical)
        {
            scrollRect.verticalNormalizedPosition = targetNormalizedPosition;
        }
        else if (scrollRect.horizontal)
        {
            // Horizontally 0 is the left edge, so the index is not reversed.
            scrollRect.horizontalNormalizedPosition = 1f - targetNormalizedPosition;
        }
    }


    /// <summary>
    /// Rebuilds gearTipText from scratch and shows gearTips. The three mastery IDs, and the relic
    /// ID for relic gear, are expected to resolve to masteries, since the results are read without
    /// null checks.
    /// </summary>
    public void ShowGearTip(Gear gear)
    {
        if (gear == null)
        {
            return;
        }
        //组合3个词条

        Mastery mastery_1 = MasteryManager.instance.GetMasteryById(gear.masteryID_1);
        Mastery mastery_2 = MasteryManager.instance.GetMasteryById(gear.masteryID_2);
        Mastery mastery_3 = MasteryManager.instance.GetMasteryById(gear.masteryID_3);

        //组合遗物类型
        gearTipText.text = LanguageDynamic.CombineText("GearUI_GearType") + LanguageDynamic.CombineText("GearUI_GearType_" + gear.gearType.ToString());
        gearTipText.text += "\n";
        //组合评分
        gearTipText.text += LanguageDynamic.CombineText("GearUI_EquipmentPower") + gear.gearScore.ToString();

        gearTipText.text += "\n———————————\n";

        // Each mastery line passes effectPerLevel times the gear's level for that mastery as the
        // text argument; for example 2 per level at level 3 passes "6".
        gearTipText.text += "◆" + LanguageDynamic.CombineText(mastery_1.descKey, (mastery_1.effectPerLevel * gear.masteryLevel_1).ToString());
        gearTipText.text += "\n\n";
        gearTipText.text += "◆" + LanguageDynamic.CombineText(mastery_2.descKey, (mastery_2.effectPerLevel * gear.masteryLevel_2).ToString());
        gearTipText.text += "\n\n";
        gearTipText.text += "◆" + LanguageDynamic.CombineText(mastery_3.descKey, (mastery_3.effectPerLevel * gear.masteryLevel_3).ToString());

        //组合额外词条 先判断是不是有属于自己的额外词条 再判断以前和他组合过的遗物有没有额外词条 有就展示词条 没有就组合过的遗物描述是灰色
        //额外词条适用于每个类型独一无2的遗物

        //先找到当前的角色
        Commander currentCommander = null;
        // The set check uses the commander being chosen outside GameScene and the commander in
        // play inside it.
        if (SceneManager.GetActiveScene().name != "GameScene")
        {
            currentCommander = CommanderSelection.instance.currentChosenCommander;
        }
        else
        {
            currentCommander = CommanderManager.instance.currentCommander;
        }


        //如果当前放入的设备是遗物
        if (gear.isRelicGear)
        {
            //读取到额外词条的信息在追加到gearTipText
            Mastery extraMastery = MasteryManager.instance.GetMasteryById(gear.masteryID_Relic);
            gearTipText.text += "\n\n";

            // 收集本套装已配置的槽位
            HashSet<int> configuredSlots = new HashSet<int>();
            // 初始化最大值，确保任何分配合法的槽位都会更小
            int minConfiguredSlot = int.MaxValue;
            // foundCurrentGear records whether this very gear, matched by id, is equipped;
            // setCount counts equipped relics of the same set including itself; hasSameType
            // records whether any of them has this gear's gearType.
            bool foundCurrentGear = false;
            int setCount = 0;  // 套装计数
            bool hasSameType = false;

            // 检测装备
            if (currentCommander != null)
            {
                // 检查当前装备的三个槽位
                Gear[] equippedGears = new Gear[]
                {
                    currentCommander.currentGear_1,
                    currentCommander.currentGear_2,
                    currentCommander.currentGear_3
                };

                // Only equipped relics sharing this gear's masteryID_Relic count. The other
                // members of the set, excluding this gear, feed minConfiguredSlot with the lowest
                // gearType among them.
                foreach (var item in equippedGears)
                {
                    if (item == null || !item.isRelicGear || item.masteryID_Relic != gear.masteryID_Relic)
                        continue;
                    setCount++;
                    if(item.gearType == gear.gearType)
                    {
                        hasSameType = true;
                    }
                    // 排除自身
                    if (item.id == gear.id)
                    {
                        foundCurrentGear = true;
                        continue;
                    }

                    // 记录槽位
                    if (item.gearType < minConfiguredSlot)
                    {
                        minConfiguredSlot = item.gearType;
                    }
                }

                // 判断是否合法装备
                bool isValidRelic = false;
                // An equipped gear shows its set line as active only if no other equipped member
                // of its set has a lower gearType. With set relics equipped at types 1 and 2, the
                // type 1 gear passes (1 <= 2) and the type 2 gear fails (2 <= 1 is false).
                if (foundCurrentGear) 
                {
                    isValidRelic = (gear.gearType <= minConfiguredSlot);
                }
                else
                {
                    // A gear that is not equipped passes when no member of its set is equipped, or
                    // when exactly one is and that one has the same gearType as this gear.
                    isValidRelic = (minConfiguredSlot == int.MaxValue || setCount == 1 && hasSameType);
                }

                // 设置颜色：有效=金色，无效=灰色
                string colorCode = isValidRelic ? "<color=#FFC746>" : "<color=#B7B7B7>"; // 灰白字

                // 添加额外词条文本
                gearTipText.text += colorCode + "◆" + LanguageDynamic.CombineText(extraMastery.descKey) + "</color>";

                // 如果无效，追加提示信息
                if (!isValidRelic && minConfiguredSlot != int.MaxValue)
                {
                    gearTipText.text += " " + LanguageDynamic.CombineText("GearUI_GearTip_Alert");
                }
            }
        }
        //组合装备信息
        if (SceneManager.GetActiveScene().name == "ChooseCommander" && gear.equippedByCommanderIDs.Count > 0)
        {
            // Commander names follow the label joined by ", ", so two commanders show as "A, B";
            // each ID is looked up through SaveData.
            gearTipText.text += "\n" + LanguageDynamic.CombineText("GearUI_Equiping");
            bool fisrtOne = true;
            foreach (var item in gear.equippedByCommanderIDs)
            {
                string commanderName = "";
                commanderName = SaveData.instance.GetCommanderByID(item).commanderNameKey;
                if (fisrtOne)
                {
                    gearTipText.text += LanguageDynamic.CombineText(commanderName);
                    fisrtOne = false;
                }
                else
                {
                    gearTipText.text += ", " + LanguageDynamic.CombineText(commanderName);
                }
            }
        }
        //协程执行强制布局刷新，避免因为前面生成文本修改的异步问题
        StartCoroutine(ForceLayoutUpdateNextFrame());
        gearTips.SetActive(true);
    }
    /// <summary>
    /// Waits one frame, then rebuilds the text's layout and, if gearTips has a RectTransform, the
    /// background's, so the tip's size follows the new text.
    /// </summary>
    IEnumerator ForceLayoutUpdateNextFrame()
    {
        yield return null;
        LayoutRebuilder.ForceRebuildLayoutImmediate(gearTipText.rectTransform);

        if (gearTips.TryGetComponent<RectTransform>(out RectTransform backgroundRect))
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(backgroundRect);
        }
    }
    public void CloseGearTip()
    {
        gearTips.SetActive(false);
    }

    /// <summary>
    /// Resets all three slots to empty, then gives each slot the chosen commander has filled its
    /// icon, taken from that type's sprite list at the gear's iconID, and its rarity background.
    /// </summary>
    public void UpdateSlotUI()
    {
        //如果是在游戏场景内 不会改变装备图标
        if (SceneManager.GetActiveScene().name == "GameScene")
        {
            return;
        }
        slot1.image.gameObject.SetActive(false);
        slot2.image.gameObject.SetActive(false);
        slot3.image.gameObject.SetActive(false);
        slot1.image_Empty.SetActive(true);
        slot2.image_Empty.SetActive(true);
        slot3.image_Empty.SetActive(true);
        slot1.arrow.SetActive(false);
        slot2.arrow.SetActive(false);
        slot3.arrow.SetActive(false);
        slot1.CloseAllRares();
        slot2.CloseAllRares();
        slot3.CloseAllRares();

        if (CommanderSelection.instance.currentChosenCommander.currentGear_1 != null)
        {
            Debug.Log("装备1id" + CommanderSelection.instance.currentChosenCommander.currentGear_1.id.ToString());
            slot1.image.gameObject.SetActive(true);
            slot1.image.sprite = gearIcon_1[CommanderSelection.instance.currentChosenCommander.currentGear_1.iconID];
            slot1.image_Empty.SetActive(false);

            slot1.ShowRareBg(CommanderSelection.instance.currentChosenCommander.currentGear_1);
        }
        else
        {
            // An empty slot shows its arrow only when that type's list holds exactly one gear and
            // the commander is unlocked; with none or with two or more gears, no arrow appears.
            if (gearManager.gearList_Type1.Count() == 1)
            {
                if (CommanderSelection.instance.currentChosenCommander.isUnlock)
                {
                    slot1.arrow.SetActive(true);
                }
            }
        }


        if (CommanderSelection.instance.currentChosenCommander.currentGear_2 != null)
        {
            slot2.image.gameObject.SetActive(true);
            slot2.image.sprite = gearIcon_2[CommanderSelection.instance.currentChosenCommander.currentGear_2.iconID];
            slot2.image_Empty.SetActive(false);
            slot2.ShowRareBg(CommanderSelection.instance.currentChosenCommander.currentGear_2);

        }
        else
        {
            if (gearManager.gearList_Type2.Count() == 1)
            {
                if (CommanderSelection.instance.currentChosenCommander.isUnlock)
                {
                    slot2.arrow.SetActive(true);
                }
            }
        }

        if (CommanderSelection.instance.currentChosenCommander.currentGear_3 != null)
        {
            slot3.image.gameObject.SetActive(true);
            slot3.image.sprite = gearIcon_3[CommanderSelection.instance.currentChosenCommander.currentGear_3.iconID];
            slot3.image_Empty.SetActive(false);
            slot3.ShowRareBg(CommanderSelection.instance.currentChosenCommander.currentGear_3);

        }
        else
        {
            if (gearManager.gearList_Type3.Count() == 1)
            {
                if (CommanderSelection.instance.currentChosenCommander.isUnlock)
                {
                    slot3.arrow.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Flips the favorite flag of the selected gear and saves at once. The list is not re-sorted,
    /// so under sort 3 the card keeps its place until the next refresh.
    /// </summary>
    public void ClickButton_Favorite()
    {
        if (currentChosenGearCard == null) return;//为了防止第一次什么都不选中就点了收藏

        if (currentChosenGearCard.gear.isFavorite == false)
        {
            currentChosenGearCard.gear.isFavorite = true;
        }
        else
        {
            currentChosenGearCard.gear.isFavorite = false;
        }

        currentChosenGearCard.UpdateCardUI();
        UpdateFavoriteText(currentChosenGearCard);
        SaveData.instance.SavePlayerData();
    }

    /// <summary>
    /// Each sort button stores its ID and rebuilds the list, reselecting the equipped card.
    /// </summary>
    public void ClickSort_Time()
    {

        currentSortID = 1;
        RefreshStorageUI(true);
    }

    public void ClickSort_Score()
    {
        currentSortID = 2;
        RefreshStorageUI(true);
    }
    public void ClickSort_Favor()
    {
        currentSortID = 3;
        RefreshStorageUI(true);
    }

    /// <summary>
    /// Sorts by gearScore, highest first, on the list passed in rather than a copy, so
    /// GearManager's list itself is reordered.
    /// </summary>
    private List<Gear> SortGearsByScore(List<Gear> gears)
    {
        gears.Sort((a, b) => b.gearScore.CompareTo(a.gearScore));
        return gears;
    }

    /// <summary>
    /// Newest first by obtainTime; a null list yields a new empty one.
    /// </summary>
    private List<Gear> SortGearsByTime(List<Gear> gears)
    {
        //添加空引用检查
        if (gears == null)
        {
            return new List<Gear>();
        }

        //基于副本排序
        var sorted = new List<Gear>(gears); // 创建副本避免修改原集合
        sorted.Sort((a, b) => b.obtainTime.CompareTo(a.obtainTime));
        return sorted;
    }

    /// <summary>
    /// Favorites first, then by gearScore from high to low within each group; bool CompareTo orders
    /// true after false, so comparing b with a puts true first.
    /// </summary>
    private List<Gear> SortGearsByFavorite(List<Gear> gears)
    {
        if (gears == null)
        {
            return new List<Gear>();
        }
        //基于副本排序
        var sorted = new List<Gear>(gears); // 创建副本避免修改原集合
        sorted.Sort((a, b) =>
        {
            // 先比较收藏状态：收藏的排在前面
            int favoriteComparison = b.isFavorite.CompareTo(a.isFavorite);

            // 如果收藏状态相同，则按总分数排序
            if (favoriteComparison == 0)
            {
                return b.gearScore.CompareTo(a.gearScore);
            }

            return favoriteComparison;
        });
        return sorted;
    }

    /// <summary>
    /// Waits one frame, then binds the three result-screen cards to the gears of CommanderManager's
    /// current commander; an empty slot binds null.
    /// </summary>
    IEnumerator UpdateGameSceneCommanderGear()
    {
        yield return null;
        gameSceneGearIcon_1.gear = CommanderManager.instance.currentCommander.currentGear_1;
        gameSceneGearIcon_2.gear = CommanderManager.instance.currentCommander.currentGear_2;
        gameSceneGearIcon_3.gear = CommanderManager.instance.currentCommander.currentGear_3;

        gameSceneGearIcon_1.UpdateCardUI();
        gameSceneGearIcon_2.UpdateCardUI();
        gameSceneGearIcon_3.UpdateCardUI();

    }

    /// <summary>
    /// The events are static, so unsubscribing in OnDisable keeps a disabled or destroyed manager
    /// from being called.
    /// </summary>
    void OnEnable()
    {
        GearManager.OnGearEquipped += RefreshAffectedCards;
        GearManager.OnGearUnequipped += RefreshAffectedCards;
    }

    void OnDisable()
    {
        GearManager.OnGearEquipped -= RefreshAffectedCards;
        GearManager.OnGearUnequipped -= RefreshAffectedCards;
    }

    /// <summary>
    /// Updates the equip status of each spawned card showing the given gear, matched by id. The
    /// scan stops at the first spawned object that has no GearCard.
    /// </summary>
    private void RefreshAffectedCards(Gear gear)
    {
        // 根据 gear.equippedByCommanderIDs 更新所有显示此装备的卡片
        foreach (var card in spawnedCards.Select(x => x.GetComponent<GearCard>()))
        {
            if (card == null) return;
            if (card.gear != null && card.gear.id == gear.id)
            {
                card.UpdateEquipStatus();
            }
        }
    }

    /// <summary>
    /// The label names the action the button would take: Favorite for no selection or a gear not
    /// yet favorited, Unfavorite for a favorited one.
    /// </summary>
    public void UpdateFavoriteText(GearCard gearCard = null)
    {
        if (gearCard == null)
        {
            favoriteText.text = LanguageDynamic.CombineText("GearUI_Favorite");
            return;
        }

        if (gearCard.gear.isFavorite)
        {
            favoriteText.text = LanguageDynamic.CombineText("GearUI_Unfavorite");
        }
        else
        {
            favoriteText.text = LanguageDynamic.CombineText("GearUI_Favorite");
        }
    }
    /// <summary>
    /// Each OpenStorage method sets the type, refreshes with the equipped card selected, then shows
    /// the panel.
    /// </summary>
    public void OpenStorage_Type1()
    {
        currentChosenType = 1;
        RefreshStorageUI();
        panel.gameObject.SetActive(true);
    }
    public void OpenStorage_Type2()
    {
        currentChosenType = 2;
        RefreshStorageUI();
        panel.gameObject.SetActive(true);
    }
    public void OpenStorage_Type3()
    {
        currentChosenType = 3;
        RefreshStorageUI();
        panel.gameObject.SetActive(true);
    }
    public void CloseStorage()
    {
        panel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unequips the selected gear from the commander for the current scene, then refreshes that
    /// card, the slots and the buttons, and saves. UpdateSlotUI does nothing in GameScene.
    /// </summary>
    public void ClickButton_UnEquip()
    {
        if (currentChosenGearCard == null || currentChosenGearCard.gear == null)
        {
            Debug.LogWarning("No gear selected to unequip!");
            return;
        }

        Commander commander;

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameScene")
        {
            commander = CommanderSelection.instance.currentChosenCommander;
        }
        else
        {
            commander = CommanderManager.instance.currentCommander;
        }

        if (commander == null)
        {
            Debug.LogError("Current commander not found!");
            return;
        }

        // 使用GearManager的卸载功能
        gearManager.UnEquipGear(commander, currentChosenGearCard.gear);

        // 更新UI
        currentChosenGearCard.UpdateEquipStatus();
        UpdateSlotUI(); // 更新装备槽位显示
        UpdateEquipButtons(); // 更新按钮状态

        // 保存数据
        SaveData.instance.SavePlayerData();
    }

    public GameObject equipButton; // 装备按钮  
    public GameObject unEquipButton; // 卸下按钮  

    /// <summary>
    /// Shows exactly one of the two buttons: unequip when the selected gear is equipped by the
    /// scene's commander, equip otherwise, including when nothing is selected or no commander is
    /// found.
    /// </summary>
    public void UpdateEquipButtons()
    {
        if (currentChosenGearCard == null || currentChosenGearCard.gear == null)
        {
            // 没有选中装备时只显示装备按钮  
            equipButton.SetActive(true);
            unEquipButton.SetActive(false);
            return;
        }

        Commander commander;

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameScene")
        {
            commander = CommanderSelection.instance.currentChosenCommander;
        }
        else
        {
            commander = CommanderManager.instance.currentCommander;
        }

        if (commander == null)
        {
            equipButton.SetActive(true);
            unEquipButton.SetActive(false);
            return;
        }

        // 检查当前装备是否已被装备  
        bool isEquipped = currentChosenGearCard.gear.IsEquippedBy(commander.id);

        // 根据装备状态切换按钮显示  
        equipButton.SetActive(!isEquipped);
        unEquipButton.SetActive(isEquipped);
    }

    //游戏结算界面的展示gear
    public GearCard gameSceneGearIcon_1;
    public GearCard gameSceneGearIcon_2;
    public GearCard gameSceneGearIcon_3;
    /// <summary>
    /// Five cards for reward gears on the result screen, filled by ShowRewardGear_1 to
    /// ShowRewardGear_5.
    /// </summary>
    public GearCard gameSceneGearIcon_Reward1;
    public GearCard gameSceneGearIcon_Reward2;
    public GearCard gameSceneGearIcon_Reward3;
    public GearCard gameSceneGearIcon_Reward4;
    public GearCard gameSceneGearIcon_Reward5;
    //游戏结算界面的遗物提示
    public GameObject rewardGearTips;
    public TextMeshProUGUI rewardGearTipText;
    /// <summary>
    /// Each ShowRewardGear method points gearTips and gearTipText at the reward tip objects, so
    /// every later ShowGearTip call on this manager writes into the reward tip; a null gear returns
    /// before that swap.
    /// </summary>
    public void ShowRewardGear_1(Gear gear)
    {
        if (gear == null)
        {
            return;
        }
        //bug需要等gear加载后再设置tip提示否则会报错
        gearTips = rewardGearTips;
        gearTipText = rewardGearTipText;
        gameSceneGearIcon_Reward1.gear = gear;
        gameSceneGearIcon_Reward1.UpdateCardUI();

    }
    public void ShowRewardGear_2(Gear gear)
    {
        if (gear == null)
        {
            return;
        }
        //bug需要等gear加载后再设置tip提示否则会报错
        gameSceneGearIcon_Reward2.gameObject.SetActive(true);
        gearTips = rewardGearTips;
        gearTipText = rewardGearTipText;
        gameSceneGearIcon_Reward2.gear = gear;
        gameSceneGearIcon_Reward2.UpdateCardUI();
    }
    public void ShowRewardGear_3(Gear gear)
    {
        if (gear == null)
        {
            return;
        }
        //bug需要等gear加载后再设置tip提示否则会报错
        gameSceneGearIcon_Reward3.gameObject.SetActive(true);
        gearTips = rewardGearTips;
        gearTipText = rewardGearTipText;
        gameSceneGearIcon_Reward3.gear = gear;
        gameSceneGearIcon_Reward3.UpdateCardUI();
    }
    public void ShowRewardGear_4(Gear gear)
    {
        if (gear == null)
        {
            return;
        }
        //bug需要等gear加载后再设置tip提示否则会报错
        gameSceneGearIcon_Reward4.gameObject.SetActive(true);
        gearTips = rewardGearTips;
        gearTipText = rewardGearTipText;
        gameSceneGearIcon_Reward4.gear = gear;
        gameSceneGearIcon_Reward4.UpdateCardUI();
    }
    public void ShowRewardGear_5(Gear gear)
    {
        if (gear == null)
        {
            return;
        }
        //bug需要等gear加载后再设置tip提示否则会报错
        gameSceneGearIcon_Reward5.gameObject.SetActive(true);
        gearTips = rewardGearTips;
        gearTipText = rewardGearTipText;
        gameSceneGearIcon_Reward5.gear = gear;
        gameSceneGearIcon_Reward5.UpdateCardUI();
    }
}

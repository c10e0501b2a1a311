/*
 * Loads the stage table from a CSV resource, works out which stages are unlocked and completed
 * from the saved progress, and drives the stage-selection screen and the in-game stage display.
 * Awake parses the table and registers the singleton. Start then resolves the saved stage IDs into
 * Stage objects and recomputes unlock flags before any UI is drawn. In the ChooseCommander scene
 * the difficulty, chapter and brutal-level buttons all rewrite the shared currentChosenStage and
 * then redraw the locks, masks and texts from it. In GameScene that same selection picks the map,
 * adds the starting gold and fills in the whim and stage-name texts. EnemySpawner-facing queries
 * read the enemy groups and whims of the chosen stage.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake only when no instance is registered yet, so the first StageManager to wake
    /// keeps the slot.
    /// </summary>
    [field: HideInInspector]
    public static StageManager instance { get; private set; }

    /// <summary>
    /// Path given to Resources.Load, so the table must sit under a Resources folder as a text
    /// asset.
    /// </summary>
    private string csvFileName = "Table/Stage";

    [Header("以下为逻辑部分")]
    [SerializeField] public List<Stage> allStages = new List<Stage>();
    /// <summary>
    /// Stays 0 until a difficulty button runs, then holds 1 to 4, with 4 being the brutal-plus
    /// mode. The chapter lookups build stage ids as currentDifficulty * 100 + currentChapter.
    /// </summary>
    public int currentDifficulty = 0;
    public int currentChapter = 1;
    /// <summary>
    /// Only read in Start, where it becomes currentChosenStage. If no stage has this id, the
    /// selection becomes null.
    /// </summary>
    public int currentChosenStageID = 101;
    /// <summary>
    /// With the default 0, Start finds no stage unless the table has id 0, so maxCompleteStage
    /// stays null and the code treats the save as new. This raw id is also the upper bound for the
    /// brutal plus buttons.
    /// </summary>
    public int maxCompleteStageID = 0;
    public Stage maxCompleteStage = null;
    /// <summary>
    /// Set by CheckStageUnlockAndComplete. Difficulty 4 jumps to it when the current selection is
    /// not a brutal-plus stage.
    /// </summary>
    public Stage nextStage;
    public Stage currentChosenStage;
    /// <summary>
    /// Highest brutalLevel seen while loading. The plus buttons and the plus click handlers stop at
    /// this value.
    /// </summary>
    public int maxBrutalLevel;
    /// <summary>
    /// Added to the gold total on entering GameScene. On the selection screen it is shown as text,
    /// and its button appears only when it is above zero.
    /// </summary>
    public int currentOGRE = 0;
    public EnemySpawnerNew enemySpawner;
    public GameMapManager gameMapManager;
    public GoldManager goldManager;

    [Header("以下为UI部分")]
    public GameObject chapterOutLine_1;
    public GameObject chapterOutLine_2;
    public GameObject chapterOutLine_3;
    public GameObject chapterOutLine_4;
    public GameObject chapterLockMast_1;
    public GameObject chapterLockMast_2;
    public GameObject chapterLockMast_3;
    public GameObject chapterLockMast_4;
    public Image chapter1;
    public Image chapter2;
    public Image chapter3;
    public Image chapter4;
    public Image chapter1_1;
    public Image chapter1_2;
    public Image chapter1_3;
    public Image chapter2_1;
    public Image chapter2_2;
    public Image chapter2_3;
    public Image chapter3_1;
    public Image chapter3_2;
    public Image chapter3_3;
    public Image chapter4_1;
    public Image chapter4_2;
    public Image chapter4_3;
    public ButtonTipManager buttontipManager_chapterBtn_2;
    public ButtonTipManager buttontipManager_chapterBtn_3;
    public ButtonTipManager buttontipManager_chapterBtn_4;

    public GameObject DifficultyButton_1_mask;
    public GameObject DifficultyButton_2_mask;
    public GameObject DifficultyButton_3_mask;
    public GameObject DifficultyButton_4_mask;
    public GameObject new_1;
    public GameObject new_2;

    public GameObject chaptersUIGroup;
    public GameObject brutalUIGroup;
    public TextMeshProUGUI currentBrutalLevelText;
    public TextMeshProUGUI currentHPText;
    public TextMeshProUGUI currentWhimText;
    public ButtonTipManager buttontipManager_DifficultyBtn_2;
    public ButtonTipManager buttontipManager_DifficultyBtn_3;
    public TextMeshProUGUI brutaltipText;
    public TextMeshProUGUI brutalInfoTipText;
    public TextMeshProUGUI WhimTipText;
    public Button Button_plus_1;
    public Button Button_plus_10;
    public Button Button_plus_100;
    public Button Button_minus_1;
    public Button Button_minus_10;
    public Button Button_minus_100;
    public GameObject brutalPeakText;
    public GameObject OGREButton;
    public GameObject ForgeButton;
    public TextMeshProUGUI OGREText;

    [Header("以下为游戏场景中的UI部分")]
    public GameObject whimEffectGroup;
    public TextMeshProUGUI whimEffectTips;
    public TextMeshProUGUI currentStageText;
    public int heatID_1 = 0;
    public int heatID_2 = 0;
    public int heatID_3 = 0;
    /// <summary>
    /// Awake runs before any Start, so the table is loaded and the singleton is set before other
    /// components query stages. The fallback to the first row needs at least one row to have
    /// parsed.
    /// </summary>
    private void Awake()
    {
        // 设置单例
        if (instance == null)
        {
            instance = this;
        }

        LoadStagesFromCSV();
        if (currentChosenStage == null)
        {
            currentChosenStage = allStages[0];
        }
    }

    /// <summary>
    /// Start replaces the Awake fallback selection with the stored id. Unlock flags must be
    /// recomputed before LocateStageUI and UpdateUI, because both read isUnlock and hasComplete.
    /// </summary>
    public void Start()
    {
        currentChosenStage = GetStageByID(currentChosenStageID);
        // A missing id yields null here, which sends CheckStageUnlockAndComplete down the new-save
        // branch.
        maxCompleteStage = GetStageByID(maxCompleteStageID);
        CheckStageUnlockAndComplete();

        if (SceneManager.GetActiveScene().name == "ChooseCommander")
        {
            // 绘制锁和按钮状态；还有进来时查看当前选择的关卡，然后分配给页面，然后给按钮绘制状态
            LocateStageUI();
            UpdateUI();
        }
        // The scene name alone decides which branch runs. The GameScene branch needs a non-null
        // currentChosenStage and the map and gold managers assigned.
        if (SceneManager.GetActiveScene().name == "GameScene")
        {
            // 生成地图
            gameMapManager.SetGameMap(currentChosenStage.mapID);

            // 给金币数
            goldManager.currentGold += currentOGRE;
            // The gold text is refreshed by hand after the direct field change.
            goldManager.UpdateGoldPointText();

            UpdateGameSceneUI();
        }
    }


    // 从CSV文件加载关卡数据
    private void LoadStagesFromCSV()
    {
        try
        {
            // 加载CSV文件的文本
            TextAsset csvData = Resources.Load<TextAsset>(csvFileName);
            // Splitting on both CR and LF while dropping empty entries lets Windows and Unix line
            // endings parse the same way, with no blank rows.
            string[] lines = csvData.text.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

            // 跳过第一行（标题行）开始读取数据
            foreach (string line in lines.Skip(1))
            {
                // Whitespace-only lines can still survive the split above, so they are skipped
                // here.
                if (string.IsNullOrWhiteSpace(line))
                    continue;

                // A plain comma split with no quote handling, so no field may contain a comma.
                // List fields use '|' instead. For example, "3|18" becomes {3, 18}.
                string[] values = line.Split(',');

                try
                {
                    // Columns are read by fixed position 0 to 19, so the CSV column order must
                    // match these indices exactly.
                    Stage newStage = new Stage();
                    // 解析基本数据
                    newStage.id = int.Parse(values[0]);
                    newStage.name = values[1];
                    newStage.nameKey = values[2];
                    newStage.mapID = int.Parse(values[3]);
                    // Every element must be an integer, so an empty cell fails int.Parse and the
                    // row is dropped through the FormatException handler.
                    newStage.enemyGroupsID = System.Array.ConvertAll(values[4].Split('|'), int.Parse);
                    newStage.unlockStageID = System.Array.ConvertAll(values[5].Split('|'), int.Parse);
                    // Lower-casing first lets cells such as TRUE or True parse. Any other word
                    // raises a FormatException.
                    newStage.isBrutalPlus = bool.Parse(values[6].ToLower());
                    newStage.brutalLevel = int.Parse(values[7]);
                    // maxBrutalLevel is raised as soon as this column parses, even if a later
                    // column of the same row then fails.
                    if (newStage.brutalLevel > maxBrutalLevel)
                    {
                        maxBrutalLevel = newStage.brutalLevel;
                    }
                    newStage.whimID = System.Array.ConvertAll(values[8].Split('|'), int.Parse);
                    newStage.enemyTower_1_HP = int.Parse(values[9]);
                    newStage.enemyTower_2_HP = int.Parse(values[10]);
                    newStage.enemyTower_3_HP = int.Parse(values[11]);
                    newStage.enemyTower_4_HP = int.Parse(values[12]);
                    newStage.enemyBase_HP = int.Parse(values[13]);
                    newStage.enemyTower_1_ATK = int.Parse(values[14]);
                    newStage.enemyTower_2_ATK = int.Parse(values[15]);
                    newStage.enemyTower_3_ATK = int.Parse(values[16]);
                    newStage.enemyTower_4_ATK = int.Parse(values[17]);
                    newStage.enemyBase_ATK = int.Parse(values[18]);
                    newStage.dropLevel = int.Parse(values[19]);
                    allStages.Add(newStage); // 将解析的对象添加到列表中
                }
                catch (System.FormatException ex)
                {
                    // Only FormatException is caught per row, so a bad number skips just that line
                    // and loading goes on with the next one.
                    Debug.LogError("Error loading relics from CSV: Format error in line: " + line + ", Error message: " + ex.Message);
                }
            }
        }
        catch (System.Exception ex)
        {
            // Any other exception lands here and stops the loop, for example a row with too few
            // columns or a missing asset. Rows added before it stay in allStages.
            Debug.LogError("Error loading relics from CSV: " + ex.Message);
        }
    }

    // 检查
    public void CheckStageUnlockAndComplete()
    {
        // 有存档
        if (maxCompleteStage != null)
        {
            // Completion is decided by id order alone: every stage whose id is at most the best
            // completed id counts as done. For example, with 203 done, 101 to 104 and 201 to 203
            // are complete, and 204 and 10001 are not.
            foreach (var stage in allStages)
            {
                if (stage.id <= maxCompleteStage.id)
                {
                    stage.hasComplete = true;
                }
                else
                {
                    stage.hasComplete = false;
                }

                // 已完成 = 已解锁
                if (stage.hasComplete)
                {
                    // Locked and unlocked follow completion exactly here. Only the successors
                    // named by the best completed stage get unlocked afterwards.
                    stage.isUnlock = true;
                }
                else
                {
                    stage.isUnlock = false;
                }
            }

            // 获取下一关
            if (maxCompleteStage.unlockStageID.Length > 0)
            {
                // Each listed successor is unlocked, and nextStage keeps the last one processed.
                // An id missing from the table resets nextStage to the completed stage itself,
                // unless a later valid id overwrites it again.
                for (int i = 0; i < maxCompleteStage.unlockStageID.Length; i++)
                {
                    nextStage = GetStageByID(maxCompleteStage.unlockStageID[i]);
                    if (nextStage != null)
                    {
                        nextStage.isUnlock = true;
                    }
                    else
                    {
                        nextStage = maxCompleteStage;
                    }
                }
            }
        }
        // 新存档，解锁第一关101
        else
        {
            // With no save, stage 101 is the only unlocked stage and becomes nextStage. This makes
            // 101 required in the table for a fresh start.
            foreach (var stage in allStages)
            {
                if (stage.id == 101)
                {
                    stage.isUnlock = true;
                    stage.hasComplete = false;
                    nextStage = stage;
                }
                else
                {
                    stage.isUnlock = false;
                    stage.hasComplete = false;
                }
            }
        }
    }

    // 根据id获取关卡
    public Stage GetStageByID(int id)
    {
        // Linear scan that returns the first match, or null when the id is absent. Many callers
        // read .isUnlock on the result directly, so those ids must exist in the table.
        foreach (var stage in allStages)
        {
            if (stage.id == id)
            {
                return stage;
            }
        }
        return null;
    }

    // 给EnemySpawner新生成敌军用的方法
    public int GetRandomEnemyGroupID()
    {
        // -1 tells the caller that no group is configured for the current stage.
        if (currentChosenStage == null || currentChosenStage.enemyGroupsID == null || currentChosenStage.enemyGroupsID.Length == 0)
        {
            Debug.LogWarning("当前关卡没有有兵表id配置");
            return -1;
        }

        // The whim checks run before the random pick and in a fixed order: 3, then 18, then 29.
        // The first whim found decides the fixed group id, and the stage's own group list is
        // ignored.
        if (currentChosenStage.whimID.Contains(3))
        {
            return 99999;
        }
        // 奇兵
        if (currentChosenStage.whimID.Contains(18))
        {
            return 100000;
        }
        if (currentChosenStage.whimID.Contains(29))
        {
            return 100001;
        }

        // 正常随机敌军组
        int randomIndex = Random.Range(0, currentChosenStage.enemyGroupsID.Length);
        // Unity's integer Random.Range excludes the upper bound, so the index runs from 0 to
        // Length - 1. For example, a stage with three groups picks index 0, 1 or 2.
        return currentChosenStage.enemyGroupsID[randomIndex];
    }
    public bool CheckWhimActive(int id)
    {
        // Reads currentChosenStage, so the answer changes as soon as the selection changes.
        foreach (int i in currentChosenStage.whimID)
        {
            if (i == id)
            {
                return true;
            }
        }
        return false;
    }

    //以下为登锁UI部分
    public void UpdateUI()
    {
        // 隐藏红点
        new_1.SetActive(false);
        // Both "new" markers start hidden and are only shown again by the check further down.
        new_2.SetActive(false);

        // 显示OGRE文本
        OGREText.text = LanguageDynamic.CombineText("ChooseCommander_OGRE") + currentOGRE.ToString();
        // The localized label and the amount are joined with no separator.
        if (currentOGRE > 0)
        {
            OGREButton.SetActive(true);
        }
        else
        {
            OGREButton.SetActive(false);
        }

        // 显示Forge按钮
        if (maxCompleteStage != null && maxCompleteStage.id > 103)
        {
            ForgeButton.SetActive(true);
        }
        else
        {
            ForgeButton.SetActive(false);
        }

        // 如果有碎片，也给你显示
        if (GearManager.instance != null)
        {
            // Having fragments turns the forge button back on even when the stage condition above
            // hid it, so this check has to come after it.
            if (GearManager.instance.fragmentCount > 0)
            {
                ForgeButton.SetActive(true);
            }
        }

        // 如果难度2已解锁，关掉按钮的提示
        if (GetStageByID(201).isUnlock)
        {
            // The tip is only ever switched off here. Nothing in this method turns it back on.
            buttontipManager_DifficultyBtn_2.canShowTip = false;
        }

        // 疯狂难度的提示
        if (GetStageByID(301).isUnlock)
        {
            brutaltipText.text = LanguageDynamic.CombineText("ChooseStage_Tip_Brutal");
        }
        else
        {
            brutaltipText.text = LanguageDynamic.CombineText("ChooseStage_UnlockCondition_3") + "\n——————————\n" + LanguageDynamic.CombineText("ChooseStage_Tip_Brutal");
        }
        if (GetStageByID(10001).isUnlock)
        {
            brutalInfoTipText.text = LanguageDynamic.CombineText("ChooseStage_Tip_BrutalPlus");
        }
        else
        {
            brutalInfoTipText.text = LanguageDynamic.CombineText("ChooseStage_UnlockCondition_4") + "\n" + LanguageDynamic.CombineText("ChooseStage_Tip_BrutalPlus");
        }

        // 如果难度2和难度3是新解锁的，给他闪一个新
        if (GetStageByID(201).isUnlock == true && GetStageByID(202).isUnlock == false)
        {
            // Both markers appear only when difficulties 2 and 3 are each unlocked at their first
            // chapter and no further.
            if (GetStageByID(301).isUnlock == true && GetStageByID(302).isUnlock == false)
            {
                new_1.SetActive(true);
                new_2.SetActive(true);
            }
        }

        // 绘制brutal调整按钮和文本
        UpdateBrutalAdjustButtonsAndText();

        // Chapter locks depend on currentDifficulty, so LocateStageUI must have set it before this
        // runs.
        UpdateChapterButtons();
    }

    public void UpdateChapterButtons()
    {
        // Every chapter starts unlocked, and the branch for the current difficulty then re-locks
        // chapters 2 to 4. Chapter 1 is never masked. With difficulty 0 or 4 nothing is re-locked
        // and the sprites stay as they are.
        chapterLockMast_1.SetActive(false);
        chapterLockMast_2.SetActive(false);
        chapterLockMast_3.SetActive(false);
        chapterLockMast_4.SetActive(false);

        buttontipManager_chapterBtn_2.canShowTip = false;
        buttontipManager_chapterBtn_3.canShowTip = false;
        buttontipManager_chapterBtn_4.canShowTip = false;

        buttontipManager_chapterBtn_2.GetComponent<Button>().interactable = true;
        buttontipManager_chapterBtn_3.GetComponent<Button>().interactable = true;
        buttontipManager_chapterBtn_4.GetComponent<Button>().interactable = true;

        // For difficulty 1, the chapter 2 to 4 locks check stages 102 to 104. The later branches
        // use the 2xx and 3xx ids in the same way.
        if (currentDifficulty == 1)
        {
            chapter1.sprite = chapter1_1.sprite;
            chapter2.sprite = chapter2_1.sprite;
            chapter3.sprite = chapter3_1.sprite;
            chapter4.sprite = chapter4_1.sprite;
            if (!GetStageByID(102).isUnlock)
            {
                chapterLockMast_2.SetActive(true);
                buttontipManager_chapterBtn_2.canShowTip = true;
                buttontipManager_chapterBtn_2.GetComponent<Button>().interactable = false;
            }
            if (!GetStageByID(103).isUnlock)
            {
                chapterLockMast_3.SetActive(true);
                buttontipManager_chapterBtn_3.canShowTip = true;
                buttontipManager_chapterBtn_3.GetComponent<Button>().interactable = false;
            }
            if (!GetStageByID(104).isUnlock)
            {
                chapterLockMast_4.SetActive(true);
                buttontipManager_chapterBtn_4.canShowTip = true;
                buttontipManager_chapterBtn_4.GetComponent<Button>().interactable = false;
            }
        }
        else if (currentDifficulty == 2)
        {
            chapter1.sprite = chapter1_2.sprite;
            chapter2.sprite = chapter2_2.sprite;
            chapter3.sprite = chapter3_2.sprite;
            chapter4.sprite = chapter4_2.sprite;
            if (!GetStageByID(202).isUnlock)
            {
                chapterLockMast_2.SetActive(true);
                buttontipManager_chapterBtn_2.canShowTip = true;
                buttontipManager_chapterBtn_2.GetComponent<Button>().interactable = false;
            }
            if (!GetStageByID(203).isUnlock)
            {
                chapterLockMast_3.SetActive(true);
                buttontipManager_chapterBtn_3.canShowTip = true;
                buttontipManager_chapterBtn_3.GetComponent<Button>().interactable = false;
            }
            if (!GetStageByID(204).isUnlock)
            {
                chapterLockMast_4.SetActive(true);
                buttontipManager_chapterBtn_4.canShowTip = true;
                buttontipManager_chapterBtn_4.GetComponent<Button>().interactable = false;
            }
        }
        else if (currentDifficulty == 3)
        {
            chapter1.sprite = chapter1_3.sprite;
            chapter2.sprite = chapter2_3.sprite;
            chapter3.sprite = chapter3_3.sprite;
            chapter4.sprite = chapter4_3.sprite;
            if (!GetStageByID(302).isUnlock)
            {
                chapterLockMast_2.SetActive(true);
                buttontipManager_chapterBtn_2.canShowTip = true;
                buttontipManager_chapterBtn_2.GetComponent<Button>().interactable = false;
            }
            if (!GetStageByID(303).isUnlock)
            {
                chapterLockMast_3.SetActive(true);
                buttontipManager_chapterBtn_3.canShowTip = true;
                buttontipManager_chapterBtn_3.GetComponent<Button>().interactable = false;
            }
            if (!GetStageByID(304).isUnlock)
            {
                chapterLockMast_4.SetActive(true);
                buttontipManager_chapterBtn_4.canShowTip = true;
                buttontipManager_chapterBtn_4.GetComponent<Button>().interactable = false;
            }
        }
    }


    public void CloseAllDifficultyButtonMasks()
    {
        DifficultyButton_1_mask.SetActive(false);
        DifficultyButton_2_mask.SetActive(false);
        DifficultyButton_3_mask.SetActive(false);
        DifficultyButton_4_mask.SetActive(false);
    }

    public void ClickButtonDifficulty_1()
    {
        // 切UI
        brutalUIGroup.SetActive(false);
        chaptersUIGroup.SetActive(true);

        // Clears all four difficulty highlights before lighting the chosen one, so exactly one is
        // shown.
        CloseAllDifficultyButtonMasks();
        DifficultyButton_1_mask.SetActive(true);
        currentDifficulty = 1;
        // Difficulty 1 is never locked. The chapter switch below then reselects the stage, and a
        // chapter still locked at this difficulty drops back to chapter 1.
        currentChosenStage = GetStageByID(currentDifficulty * 100 + currentChapter);
        // 如果当前章节在该难度下未解锁，章节按钮会退回第一章
        switch (currentChapter)
        {
            case 2:
                ClickChapterButton_2();
                break;
            case 3:
                ClickChapterButton_3();
                break;
            case 4:
                ClickChapterButton_4();
                break;
            default:
                ClickChapterButton_1();
                break;
        }
        // Redrawn after the chapter switch so the masks match the new difficulty.
        UpdateChapterButtons();
    }

    public void ClickButtonDifficulty_2()
    {
        // Stage 201 being unlocked is the gate for the whole difficulty. When it is locked the
        // click does nothing at all.
        if (!GetStageByID(201).isUnlock)
        {
            return;
        }

        // 切UI
        brutalUIGroup.SetActive(false);
        chaptersUIGroup.SetActive(true);

        CloseAllDifficultyButtonMasks();
        DifficultyButton_2_mask.SetActive(true);
        currentDifficulty = 2;
        // The chapter handler computes the stage id from currentDifficulty, which is already 2 at
        // this point. For example, chapter 3 gives 203.
        switch (currentChapter)
        {
            case 2:
                ClickChapterButton_2();
                break;
            case 3:
                ClickChapterButton_3();
                break;
            case 4:
                ClickChapterButton_4();
                break;
            default:
                ClickChapterButton_1();
                break;
        }
        UpdateChapterButtons();
    }

    public void ClickButtonDifficulty_3()
    {
        // Stage 301 gates this difficulty, the same way 201 gates difficulty 2.
        if (!GetStageByID(301).isUnlock)
        {
            return;
        }

        // 切UI
        brutalUIGroup.SetActive(false);
        chaptersUIGroup.SetActive(true);

        CloseAllDifficultyButtonMasks();
        DifficultyButton_3_mask.SetActive(true);
        currentDifficulty = 3;
        // Same pattern as difficulty 1, but with the 3xx ids. For example, chapter 4 gives 304.
        currentChosenStage = GetStageByID(currentDifficulty * 100 + currentChapter);
        // 如果当前章节在该难度下未解锁，章节按钮会退回第一章
        switch (currentChapter)
        {
            case 2:
                ClickChapterButton_2();
                break;
            case 3:
                ClickChapterButton_3();
                break;
            case 4:
                ClickChapterButton_4();
                break;
            default:
                ClickChapterButton_1();
                break;
        }
        UpdateChapterButtons();
    }

    public void ClickButtonDifficulty_4()
    {
        // Brutal-plus mode opens once stage 10001 is unlocked. It swaps the chapter panel for the
        // brutal panel and does not touch currentChapter.
        if (!GetStageByID(10001).isUnlock)
        {
            return;
        }

        // 切UI
        brutalUIGroup.SetActive(true);
        chaptersUIGroup.SetActive(false);

        CloseAllDifficultyButtonMasks();
        DifficultyButton_4_mask.SetActive(true);
        currentDifficulty = 4;

        // 当前不是brutal关卡，选下一关
        if (!currentChosenStage.isBrutalPlus)
        {
            // Coming from a chapter stage, the selection jumps to the next stage that the unlock
            // check computed.
            currentChosenStage = nextStage;
        }
        // 当前是brutal关卡，已解锁则选下一级
        else
        {
            // Already on a brutal-plus stage, the selection moves one level up when that next id
            // exists and is unlocked. For example, 10004 moves to 10005 only if 10005 is unlocked,
            // and otherwise it stays on 10004.
            Stage tempStage = GetStageByID(currentChosenStage.id + 1);
            if (tempStage != null && tempStage.isUnlock)
            {
                currentChosenStage = tempStage;
            }
            else
            {
                currentChosenStage = currentChosenStage;
            }
        }

        UpdateBrutalAdjustButtonsAndText();
    }

    public void ClickChapterButton_1()
    {
        // Chapter 1 is the fallback target for the other chapter buttons, so it does no unlock
        // check of its own.
        CloseAllChapterOutLines();
        chapterOutLine_1.SetActive(true);
        currentChapter = 1;
        // Ids follow difficulty * 100 + chapter. For example, difficulty 2 and chapter 1 give 201.
        currentChosenStage = GetStageByID(currentDifficulty * 100 + currentChapter);
    }

    public void ClickChapterButton_2()
    {
        CloseAllChapterOutLines();
        chapterOutLine_2.SetActive(true);
        currentChapter = 2;
        currentChosenStage = GetStageByID(currentDifficulty * 100 + currentChapter);
        // 如果关卡未解锁，就退回第一章
        if (!currentChosenStage.isUnlock)
        {
            // Falling back redraws the outline and resets currentChapter to 1, so a locked chapter
            // is never left selected.
            ClickChapterButton_1();
        }
    }

    public void ClickChapterButton_3()
    {
        CloseAllChapterOutLines();
        chapterOutLine_3.SetActive(true);
        currentChapter = 3;
        currentChosenStage = GetStageByID(currentDifficulty * 100 + currentChapter);
        if (!currentChosenStage.isUnlock)
        {
            ClickChapterButton_1();
        }
    }

    public void ClickChapterButton_4()
    {
        CloseAllChapterOutLines();
        chapterOutLine_4.SetActive(true);
        currentChapter = 4;
        currentChosenStage = GetStageByID(currentDifficulty * 100 + currentChapter);
        if (!currentChosenStage.isUnlock)
        {
            ClickChapterButton_1();
        }
    }

    private void CloseAllChapterOutLines()
    {
        chapterOutLine_1.SetActive(false);
        chapterOutLine_2.SetActive(false);
        chapterOutLine_3.SetActive(false);
        chapterOutLine_4.SetActive(false);
    }
    private void UpdateBrutalAdjustButtonsAndText()
    {
        // 先解禁上下的所有按钮再说
        Button_minus_1.gameObject.SetActive(true);
        // Every step button is shown first and then hidden by the bound checks below, so no state
        // is left over from the last selection.
        Button_minus_10.gameObject.SetActive(true);
        Button_minus_100.gameObject.SetActive(true);
        Button_plus_1.gameObject.SetActive(true);
        Button_plus_10.gameObject.SetActive(true);
        Button_plus_100.gameObject.SetActive(true);

        // 顶级提示也先关掉
        brutalPeakText.SetActive(false);

        // 检查下限
        if (currentChosenStage.id <= 10001)
        {
            // 10001 is the lowest brutal-plus id, so stepping down by 1 needs an id above it. The
            // 10 and 100 steps need ids of at least 10011 and 10101.
            Button_minus_1.gameObject.SetActive(false);
        }
        if (currentChosenStage.id < 10011)
        {
            Button_minus_10.gameObject.SetActive(false);
        }
        if (currentChosenStage.id < 10101)
        {
            Button_minus_100.gameObject.SetActive(false);
        }

        // 检查上限（加1和加10和加100）
        if ((currentChosenStage.id > maxCompleteStageID) || currentChosenStage.brutalLevel >= maxBrutalLevel)
        {
            // Plus 1 is hidden once the selection is past the best completed id or at the top
            // level, and the peak text appears. For example, with maxCompleteStageID 10007, a
            // selection of 10008 hides it.
            Button_plus_1.gameObject.SetActive(false);
            brutalPeakText.SetActive(true);
        }
        // Plus 10 stays visible only if the target id is at most one past the best completed id.
        // For example, with maxCompleteStageID 10020, a selection of 10011 gives 10021 <= 10021,
        // so the button stays shown.
        if ((currentChosenStage.id + 10 > maxCompleteStageID + 1) || (currentChosenStage.brutalLevel + 10 > maxBrutalLevel))
        {
            Button_plus_10.gameObject.SetActive(false);
        }
        // Same bound as above, for a step of 100.
        if ((currentChosenStage.id + 100 > maxCompleteStageID + 1) || (currentChosenStage.brutalLevel + 100 > maxBrutalLevel))
        {
            Button_plus_100.gameObject.SetActive(false);
        }

        // 文本
        currentBrutalLevelText.text = LanguageDynamic.CombineText("ChooseStage_BrutalPlus") + "+" + currentChosenStage.brutalLevel.ToString();
        // The HP figure passed to the text is three times the brutal level. For example, level 5
        // passes 15.
        currentHPText.text = LanguageDynamic.CombineText("ChooseStage_EnemyHP", 3 * (currentChosenStage.brutalLevel));
        UpdateWhimUI();
    }
    public void UpdateWhimUI()
    {
        // Both texts come from the current selection, so this has to run after any change to
        // currentChosenStage.
        currentWhimText.text = GetCurrentWhimNames();
        WhimTipText.text = GetCurrentWhimTips();
    }
    public void UpdateGameSceneUI()
    {
        // The group is shown first and then hidden when the tips come back as the literal "null",
        // which is what GetCurrentWhimTips returns for a stage with no whims.
        whimEffectGroup.gameObject.SetActive(true);
        whimEffectTips.text = GetCurrentWhimTips();
        if (whimEffectTips.text == "null")
        {
            whimEffectGroup.gameObject.SetActive(false);
        }
        string stageName = GetCurrentStageName();
        currentStageText.text = LanguageDynamic.CombineText("Main_CurrentStage") + stageName;
    }

    public void ClickButton_plus_1()
    {
        // The guard checks the level, not the id, and the lookup below assumes the id one higher
        // exists.
        if (currentChosenStage.brutalLevel >= maxBrutalLevel)
        {
            return;
        }
        // Brutal-plus ids go up by one per level, so adding 1, 10 or 100 to the id moves the same
        // number of levels.
        currentChosenStage = GetStageByID(currentChosenStage.id + 1);
        UpdateBrutalAdjustButtonsAndText();
    }
    public void ClickButton_plus_10()
    {
        if (currentChosenStage.brutalLevel + 10 > maxBrutalLevel)
        {
            return;
        }
        currentChosenStage = GetStageByID(currentChosenStage.id + 10);
        UpdateBrutalAdjustButtonsAndText();
    }
    public void ClickButton_plus_100()
    {
        if (currentChosenStage.brutalLevel + 100 > maxBrutalLevel)
        {
            return;
        }
        currentChosenStage = GetStageByID(currentChosenStage.id + 100);
        UpdateBrutalAdjustButtonsAndText();
    }
    public void ClickButton_minus_1()
    {
        // These lower bounds match the ones UpdateBrutalAdjustButtonsAndText uses to hide the
        // buttons, so a click can never step below 10001.
        if (currentChosenStage.id <= 10001)
        {
            return;
        }
        currentChosenStage = GetStageByID(currentChosenStage.id - 1);
        UpdateBrutalAdjustButtonsAndText();
    }
    public void ClickButton_minus_10()
    {
        if (currentChosenStage.id < 10011)
        {
            return;
        }
        currentChosenStage = GetStageByID(currentChosenStage.id - 10);
        UpdateBrutalAdjustButtonsAndText();
    }
    public void ClickButton_minus_100()
    {
        if (currentChosenStage.id < 10101)
        {
            return;
        }
        currentChosenStage = GetStageByID(currentChosenStage.id - 100);
        UpdateBrutalAdjustButtonsAndText();
    }
    public void LocateStageUI()
    {
        // A completed selection jumps to the stage after it in the fixed chain 101 to 104, 201 to
        // 204, 301 to 304, and then to brutal-plus mode. An uncompleted selection opens on itself.
        if (currentChosenStage.hasComplete)
        {
            // 已完成则定位到下一关
            switch (currentChosenStage.id)
            {
                // Each case first picks the difficulty, which runs its own chapter switch, and
                // then picks the chapter explicitly. A locked chapter still falls back to chapter
                // 1.
                case 101:
                    ClickButtonDifficulty_1();
                    ClickChapterButton_2();
                    break;
                case 102:
                    ClickButtonDifficulty_1();
                    ClickChapterButton_3();
                    break;
                case 103:
                    ClickButtonDifficulty_1();
                    ClickChapterButton_4();
                    break;
                case 104:
                    ClickButtonDifficulty_2();
                    ClickChapterButton_1();
                    break;
                case 201:
                    ClickButtonDifficulty_2();
                    ClickChapterButton_2();
                    break;
                case 202:
                    ClickButtonDifficulty_2();
                    ClickChapterButton_3();
                    break;
                case 203:
                    ClickButtonDifficulty_2();
                    ClickChapterButton_4();
                    break;
                case 204:
                    ClickButtonDifficulty_3();
                    ClickChapterButton_1();
                    break;
                case 301:
                    ClickButtonDifficulty_3();
                    ClickChapterButton_2();
                    break;
                case 302:
                    ClickButtonDifficulty_3();
                    ClickChapterButton_3();
                    break;
                case 303:
                    ClickButtonDifficulty_3();
                    ClickChapterButton_4();
                    break;
                // After the last chapter stage, and for any brutal-plus stage, it opens difficulty
                // 4. That mode may move the selection on to nextStage or one level up.
                case 304:
                    ClickButtonDifficulty_4();
                    break;
                default:
                    ClickButtonDifficulty_4();
                    break;
            }
        }
        else
        {
            // A difficulty button that is still locked returns without doing anything, so the
            // explicit chapter click that follows then uses whatever difficulty is current.
            switch (currentChosenStage.id)
            {
                case 101:
                    ClickButtonDifficulty_1();
                    ClickChapterButton_1();
                    break;
                case 102:
                    ClickButtonDifficulty_1();
                    ClickChapterButton_2();
                    break;
                case 103:
                    ClickButtonDifficulty_1();
                    ClickChapterButton_3();
                    break;
                case 104:
                    ClickButtonDifficulty_1();
                    ClickChapterButton_4();
                    break;
                case 201:
                    ClickButtonDifficulty_2();
                    ClickChapterButton_1();
                    break;
                case 202:
                    ClickButtonDifficulty_2();
                    ClickChapterButton_2();
                    break;
                case 203:
                    ClickButtonDifficulty_2();
                    ClickChapterButton_3();
                    break;
                case 204:
                    ClickButtonDifficulty_2();
                    ClickChapterButton_4();
                    break;

                case 301:
                    ClickButtonDifficulty_3();
                    ClickChapterButton_1();
                    break;
                case 302:
                    ClickButtonDifficulty_3();
                    ClickChapterButton_2();
                    break;
                case 303:
                    ClickButtonDifficulty_3();
                    ClickChapterButton_3();
                    break;
                case 304:
                    ClickButtonDifficulty_3();
                    ClickChapterButton_4();
                    break;
                // Brutal-plus ids and any id not listed here open difficulty 4.
                default:
                    ClickButtonDifficulty_4();
                    break;
            }
        }
    }

    public string GetCurrentWhimNames()
    {
        string str;
        // A first whim of 0 means the stage has no whims, and the literal string "null" is
        // returned, which callers compare against.
        int whimID1 = currentChosenStage.whimID[0];
        if (whimID1 == 0)
        {
            return "null";
        }
        int whimID2 = 0;
        int whimID3 = 0;
        // Only the first three whims are shown. The third is read only when the array has exactly
        // three entries, and an entry of 0 is skipped.
        if (currentChosenStage.whimID.Length >= 2)
        {
            whimID2 = currentChosenStage.whimID[1];
        }
        if (currentChosenStage.whimID.Length == 3)
        {
            whimID3 = currentChosenStage.whimID[2];
        }
        // 必须得有效果1
        string nameKey1 = "WhimName_" + whimID1.ToString();
        // The header line comes first, then one localized whim name per line, with each key built
        // as "WhimName_" plus the id.
        str = LanguageDynamic.CombineText("ChooseStage_CurrentWhim")
        + "\n" + LanguageDynamic.CombineText(nameKey1);
        if (whimID2 != 0)
        {
            string nameKey2 = "WhimName_" + whimID2.ToString();
            str = str
            + "\n" + LanguageDynamic.CombineText(nameKey2);
        }
        if (whimID3 != 0)
        {
            string nameKey3 = "WhimName_" + whimID3.ToString();
            str = str
            + "\n" + LanguageDynamic.CombineText(nameKey3);
        }
        return str;
    }
    public string GetCurrentWhimTips()
    {
        string str;
        // Uses the same "null" marker and the same three-entry rule as GetCurrentWhimNames, so
        // both texts agree on which whims appear.
        int whimID1 = currentChosenStage.whimID[0];
        if (whimID1 == 0)
        {
            return "null";
        }
        int whimID2 = 0;
        int whimID3 = 0;
        if (currentChosenStage.whimID.Length >= 2)
        {
            whimID2 = currentChosenStage.whimID[1];
        }
        if (currentChosenStage.whimID.Length == 3)
        {
            whimID3 = currentChosenStage.whimID[2];
        }
        // 必须得有效果1
        string nameKey1 = "WhimName_" + whimID1.ToString();
        string descKey1 = "WhimDesc_" + whimID1.ToString();
        // Each whim gives a "name:" line followed by its description, and a blank line separates
        // one whim from the next.
        str = LanguageDynamic.CombineText(nameKey1) + ":"
        + "\n" + LanguageDynamic.CombineText(descKey1);
        if (whimID2 != 0)
        {
            string nameKey2 = "WhimName_" + whimID2.ToString();
            string descKey2 = "WhimDesc_" + whimID2.ToString();
            str = str + "\n"
            + "\n" + LanguageDynamic.CombineText(nameKey2) + ":"
            + "\n" + LanguageDynamic.CombineText(descKey2);
        }
        if (whimID3 != 0)
        {
            string nameKey3 = "WhimName_" + whimID3.ToString();
            string descKey3 = "WhimDesc_" + whimID3.ToString();
            str = str + "\n"
            + "\n" + LanguageDynamic.CombineText(nameKey3) + ":"
            + "\n" + LanguageDynamic.CombineText(descKey3);
        }
        return str;
    }

    public string GetCurrentStageName()
    {
        // The twelve chapter stages map to a chapter name plus a difficulty label. Chapter n of
        // difficulty d has id d * 100 + n.
        switch (currentChosenStage.id)
        {
            case 101:
                return LanguageDynamic.CombineText("ChooseStage_ChapterName_1") + "(" + LanguageDynamic.CombineText("ChooseStage_Normal") + ")";
            case 102:
                return LanguageDynamic.CombineText("ChooseStage_ChapterName_2") + "(" + LanguageDynamic.CombineText("ChooseStage_Normal") + ")";
            case 103:
                return LanguageDynamic.CombineText("ChooseStage_ChapterName_3") + "(" + LanguageDynamic.CombineText("ChooseStage_Normal") + ")";
            case 104:
                return LanguageDynamic.CombineText("ChooseStage_ChapterName_4") + "(" + LanguageDynamic.CombineText("ChooseStage_Normal") + ")";
            case 201:
                return LanguageDynamic.CombineText("ChooseStage_ChapterName_1") + "(" + LanguageDynamic.CombineText("ChooseStage_Hard") + ")";
            case 202:
                return LanguageDynamic.CombineText("ChooseStage_ChapterName_2") + "(" + LanguageDynamic.CombineText("ChooseStage_Hard") + ")";
            case 203:
                return LanguageDynamic.CombineText("ChooseStage_ChapterName_3") + "(" + LanguageDynamic.CombineText("ChooseStage_Hard") + ")";
            case 204:
                return LanguageDynamic.CombineText("ChooseStage_ChapterName_4") + "(" + LanguageDynamic.CombineText("ChooseStage_Hard") + ")";
            case 301:
                return LanguageDynamic.CombineText("ChooseStage_ChapterName_1") + "(" + LanguageDynamic.CombineText("ChooseStage_Brutal") + ")";
            case 302:
                return LanguageDynamic.CombineText("ChooseStage_ChapterName_2") + "(" + LanguageDynamic.CombineText("ChooseStage_Brutal") + ")";
            case 303:
                return LanguageDynamic.CombineText("ChooseStage_ChapterName_3") + "(" + LanguageDynamic.CombineText("ChooseStage_Brutal") + ")";
            case 304:
                return LanguageDynamic.CombineText("ChooseStage_ChapterName_4") + "(" + LanguageDynamic.CombineText("ChooseStage_Brutal") + ")";
            // Any other id is treated as brutal-plus and shown as the localized label followed
            // directly by the level number.
            default:
                return LanguageDynamic.CombineText("ChooseStage_BrutalPlus") + currentChosenStage.brutalLevel.ToString();
        }
    }
}

/*
 * Runs one battle scene. On Start it turns the assigned enemy base and towers into enemy
 * buildings, applies the remembered speed and shows any first-time tutorials. Each frame it
 * advances the scaled game timer, derives experience from it and handles the pause, speed, refresh
 * and menu keys. Pause, speed changes and the end screens all work through Time.timeScale, and
 * adjustedGameSpeed holds the speed that Continue restores. The match ends once, guarded by
 * isGameEnd: a loss banks experience and OGRE, while a win clears OGRE, grants achievements, gear
 * and gear parts, records the stage, rerolls heat commanders and saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using UnityEngine.Localization.SmartFormat.PersistentVariables;
using DG.Tweening;


public class GameManager : MonoBehaviour
{
    public PrepareUI prepareUI;
    public CardShopManager cardListUI;

    public TutorialManager tutorialUI;
    public WhimManager whimManager;

    public FailUI failUI;
    public WinUI winUI;
    public GameObject pauseUI;
    public GameObject menuUI;
    public GameObject codexUI;
    public Button continueButton;
    public GameObject settingsUI;
    public TMP_Text timeText;

    /// <summary>
    /// Assigned in Awake, which Unity runs before any Start, so other scripts can read it from
    /// their own Start.
    /// </summary>
    public static GameManager Instance { get; private set; }

    /// <summary>
    /// Set by GameEndFail or GameEndSuccess; every key handler in Update, and ShowMenu, Pause and
    /// Continue, check it before acting.
    /// </summary>
    public bool isGameEnd;
    public bool isPause;
    /// <summary>
    /// Seconds of scaled game time, so it runs twice as fast in real time at 2x and adds nothing
    /// while Time.timeScale is 0.
    /// </summary>
    public float gameTimer;
    public int gainEXP;

    public Unit enemyBase;
    public List<Unit> enemyTower;

    public GameObject towerAlertText;

    public List<Mine> mineList;

    public TextMeshProUGUI OGREtext;

    public TextMeshProUGUI unlockDifficultyText;




    /// <summary>
    /// Gear parts earned this match, reset in Start and raised by the heat bonus in GameEndSuccess
    /// before being added to GearManager.
    /// </summary>
    [HideInInspector]  // 在 Inspector 中隐藏
    public int rewardGearPart = 0; // 默认值为0
    public TextMeshProUGUI rewardGearPartText;



    public GameObject speed_0_Button;
    public Image speed_0_Mask;
    public Image speed_1_Mask;
    public Image speed_2_Mask;

    public CommanderManager commanderManager;

    public AchievementManager achievementManager;

    /// <summary>
    /// Lets the base-destroyed check in Update call GameEndSuccess at most once.
    /// </summary>
    private bool forceSuccessDone;
    private bool hideUI;

    public GameObject canvas_1;
    public GameObject canvas_2;
    public GameObject canvas_3;
    public GameObject gmUI;

    /// <summary>
    /// Speed that Continue restores after a pause; NormalSpeed, DoubleSpeed and TripleSpeed set it.
    /// </summary>
    private float adjustedGameSpeed = 1f;

    void Awake()
    {
        // 设置单例实例
        Instance = this;
    }

    void Start()
    {
        // GameStart runs before CheckTutorial, so the enemy buildings and speed masks are set
        // before any tutorial page opens.
        GameStart();
        CheckTutorial();
        towerAlertText.SetActive(false);

        unlockDifficultyText.gameObject.SetActive(false);
        rewardGearPart = 0;

    }

    void Update()
    {

        if (!isPause)
        {
            // Skipped while paused; on the end screens timeScale is 0, so deltaTime adds nothing
            // there either.
            gameTimer += Time.deltaTime;
            // The cast applies to gameTimer before the multiply: 90.7 s becomes 90, giving 180
            // EXP.
            gainEXP = (int)gameTimer * 2;
            UpdateTimeText(gameTimer); // 更新计时器文本
        }

        // Unity reports a destroyed Unit as null, so destroying the base ends the match in a win.
        if (!isGameEnd && !forceSuccessDone && enemyBase == null)
        {
            GameEndSuccess();
            forceSuccessDone = true;
        }

        // For commander id 30, once 1800 s (30 minutes) of game time have passed, the base takes
        // damage equal to its current HP each frame while it still has HP.
        if (gameTimer >= 1800f && commanderManager.currentCommander.id == 30 && enemyBase != null && enemyBase.currentHP > 0)
        {
            enemyBase.TakeDamage(enemyBase.currentHP, isBlackHole: true, noRenekton: true);
        }


        // Space toggles pause; in this and the key handlers below, a finished match returns from
        // Update, so the rest of this frame's key checks are skipped.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (isGameEnd)
            {
                return;
            }
            if (!isPause)
            {
                Pause();
            }
            else
            {
                Continue();
            }
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            if (isGameEnd)
            {
                return;
            }
            NormalSpeed();
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            if (isGameEnd)
            {
                return;
            }
            DoubleSpeed();
        }

        // R buys a shop refresh unless the match is over, the hand is occupied, relic 6 is active,
        // or commander 20 has a type above 3; each of these returns from Update.
        if (Input.GetKeyDown(KeyCode.R))
        {
            if (isGameEnd)
            {
                return;
            }
            if (HandManager.instance.isOccupied())
            {
                return;
            }

            if (RelicManager.instance.CheckRelicActive(6))
            {
                return;
            }

            if (commanderManager.currentCommander.id == 20 && commanderManager.currentCommander.GetComponent<Commander_20>().type > 3)
            {
                return;
            }

            CardShopManager.instance.BuyRefresh();

        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isGameEnd)
            {
                return;
            }
            codexUI.gameObject.SetActive(false);
            tutorialUI.gameObject.SetActive(false);

            // Escape first hides the codex and tutorial and then toggles the menu; hiding the menu
            // here does not call Continue, so the game stays paused until Continue runs.
            if (!menuUI.activeSelf) // 判断 menuUI 是否为显示状态
            {
                ShowMenu();
            }
            else
            {
                menuUI.gameObject.SetActive(false);
            }
        }

        if (Input.GetKeyDown(KeyCode.F5))
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.F6))
        {
            return;
        }
    }

    void GameStart()
    {

        // Uses whatever enemyBase and enemyTower hold when Start runs.
        SetEnemyBuildings();
        BuildingManager.instance.canMove = true;
        // Continue applies adjustedGameSpeed, which is 1 at scene start, and lights the matching
        // speed mask.
        Continue();

    }

    void CheckTutorial()
    {

        #region 教程逻辑判断


        // GetInt returns 0 when the key is missing, and GetCommanderByID is then asked for id 0.
        int commanderID = PlayerPrefs.GetInt("CommanderID");
        int race = SaveData.instance.GetCommanderByID(commanderID).race;

        tutorialUI.ClickRaceButton_1();

        // Each flag is written before its page is shown, so each page is requested only in the
        // first match that reaches it.
        if (PlayerPrefs.GetInt("tutorial", 0) == 1)
        {
            // Do nothing

        }
        else
        {
            PlayerPrefs.SetInt("tutorial", 1);
            tutorialUI.FirstShow();


            tutorialUI.gameObject.SetActive(true);
        }

        // Race 2 and race 3 each have their own one-time page, checked after the general one, so
        // two pages can be requested in the same match.
        if (race == 2)
        {
            if (PlayerPrefs.GetInt("tutorial_demon", 0) == 1)
            {
                // Do nothing

            }
            else
            {
                PlayerPrefs.SetInt("tutorial_demon", 1);
                tutorialUI.ShowDemon();

                tutorialUI.gameObject.SetActive(true);
            }
        }
        if (race == 3)
        {
            if (PlayerPrefs.GetInt("tutorial_dwalf", 0) == 1)
            {
                // Do nothing

            }
            else
            {
                PlayerPrefs.SetInt("tutorial_dwalf", 1);
                tutorialUI.ShowDwalf();

                tutorialUI.gameObject.SetActive(true);
            }
        }
        #endregion   
    }

    /// <summary>
    /// Each building is flagged as a start building and an enemy building before TransitionToEnable
    /// runs, and only then is switched to the enemy faction.
    /// </summary>
    void SetEnemyBuildings()
    {
        //把本局的TowerList设置为敌人建筑，并修改图像
        enemyBase.GetComponent<Building>().isStartBuilding = true;
        enemyBase.GetComponent<Building>().isEnemyBuilding = true;
        enemyBase.GetComponent<Building>().TransitionToEnable();
        enemyBase.SetFactionEnemy();
        foreach (Unit tower in enemyTower)
        {
            tower.GetComponent<Building>().isStartBuilding = true;
            tower.GetComponent<Building>().isEnemyBuilding = true;
            tower.GetComponent<Building>().TransitionToEnable();
            tower.SetFactionEnemy();
        }
    }

    public void ReStart()
    {
        isPause = false;

        // Time.timeScale is global and carries over a scene load, so it is set back to 1 before
        // ChooseCommander loads.
        Time.timeScale = 1;
        pauseUI.SetActive(false);
        menuUI.SetActive(false);

        LoadingManager.Instance.LoadScene("ChooseCommander");

    }

    /// <summary>
    /// Example: 125.4 s gives 2 and 5, shown as 02:05; the 00 format pads but never truncates, so
    /// 3720 s shows 62:00.
    /// </summary>
    public void UpdateTimeText(float time)
    {
        // 计算分钟和秒数
        float minutes = Mathf.FloorToInt(time / 60);
        float seconds = Mathf.FloorToInt(time % 60);

        // 格式化时间并赋值给TextMeshProUGUI组件
        timeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }

    public void GameEndFail()
    {
        // Returns at once after either ending, so a win and a loss never both run.
        if (isGameEnd)
        {
            return;
        }
        menuUI.SetActive(false);
        isGameEnd = true;

        // Freezing time also stops gameTimer, so the EXP and OGRE below use the time at the moment
        // of loss.
        Time.timeScale = 0f;
        failUI.Show();

        MasteryManager.instance.addEXP(gainEXP);
        AddOGRE();

        SaveData.instance.SavePlayerData();
        

        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.PlayUISound(AudioManager.Instance.failUISound, 0.5f, true);
        }


        
    
    }

    public void GameEndSuccess()
    {
        if (isGameEnd)
        {
            return;
        }
        isGameEnd = true;

        Time.timeScale = 0f;
        winUI.Show();
        // OGRE builds up across losses in StageManager, and a win resets it to 0.
        ClearOGRE();
        CompleteAchivements();

        Stage currentStage = StageManager.instance.currentChosenStage;

        // On a first clear, stages 10001 and 10010 pass their id to RewardGear for a special roll;
        // every other case uses the default roll.
        if (!currentStage.hasComplete)//是否是通关首次奖励
        {
            if (currentStage.id == 10001 || currentStage.id == 10010)
            {
                RewardGear(currentStage.id);
            }
            else
            {
                RewardGear();
            }
        }
        else
        {
            RewardGear();//不是通关首次奖励
        }

        // This runs after RewardGear, which still sees isNew as true and grants the new-commander
        // gear.
        if (commanderManager.currentCommander.isNew)
        {
            //要取消这个指挥官的 New 标签
            commanderManager.currentCommander.isNew = false;
        }

        // Heat is read here, before ChangeHeatID rerolls it below, so the commander's status at
        // the moment of the win earns the 2 parts.
        if (commanderManager.currentCommander.isHeat)
        {
            rewardGearPart += 2;
        }

        //给予齿轮碎片，显示在Win
        if (rewardGearPart > 0)
        {
            rewardGearPartText.gameObject.SetActive(true);
            rewardGearPartText.text = LanguageDynamic.CombineText("Main_RewardGearParts_Win", rewardGearPart);
            //注意这是永久加的碎片
            GearManager.instance.fragmentCount += rewardGearPart;
        }








        



        //记录本关已完成
        if (!currentStage.hasComplete)
        {
            // A first clear becomes the new maximum when none is recorded, the recorded id is 0,
            // or this id is at least the recorded one; clearing 103 after 104 leaves the maximum
            // at 104.
            if (StageManager.instance.maxCompleteStage == null || StageManager.instance.maxCompleteStageID == 0 || (currentStage.id >= StageManager.instance.maxCompleteStageID))
            {
                Debug.LogWarning("此关未完成过，记录最大完成id" + currentStage.id.ToString());
                StageManager.instance.maxCompleteStage = currentStage;
                StageManager.instance.maxCompleteStageID = currentStage.id;

                //通关后检查有没有提示解锁难度的逻辑
                ShowUnlockDifficultyUI();

            }

        }

        // Reads maxCompleteStage.id, so it depends on a maximum having been recorded by this win
        // or an earlier one.
        ChangeHeatID();

        SaveData.instance.SavePlayerData();
        
        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.PlayVictoryMusic();
        }
    }

    /// <summary>
    /// Each met condition adds 1 progress. The stage-id and brutalLevel checks stack, so clearing
    /// stage 104 counts achievements 2, 3 and 4, and brutalLevel 12 counts 20 and 21. Steam unlocks
    /// are skipped when SteamAchieveManager.instance is null.
    /// </summary>
    private void CompleteAchivements()
    {
        Stage currentStage = StageManager.instance.currentChosenStage;
        achievementManager.AddAchievementProgress(1, 1);
        if (SteamAchieveManager.instance != null)
        {
            SteamAchieveManager.instance.UnlockAchievement("ACHIEVEMENT_1");
        }

        if (currentStage.id >= 102)
        {
            achievementManager.AddAchievementProgress(2, 1);
        }
        if (currentStage.id >= 103)
        {
            achievementManager.AddAchievementProgress(3, 1);
        }
        if (currentStage.id >= 104)
        {
            achievementManager.AddAchievementProgress(4, 1);
        }
        if (GoldManager.Instance.currentGold >= 10000)
        {
            achievementManager.AddAchievementProgress(5, 1);
        }
        int openCellCount = 0;
        foreach (var cell in CellManager.Instance.cells)
        {
            if (cell.isOpen)
            {
                openCellCount++;
            }
        }

        // Achievement 6 needs the count of open cells to equal maxCellCount.
        if (openCellCount == CellManager.Instance.maxCellCount)
        {

            achievementManager.AddAchievementProgress(6, 1);
        }

        if (commanderManager.currentCommander.race == 1 && !BuildingManager.instance.hasUsedEconomyBuildings)
        {
            achievementManager.AddAchievementProgress(7, 1);
        }
        // 900 s of game time is 15 minutes.
        if (currentStage.isBrutalPlus && gameTimer <= 900)
        {
            achievementManager.AddAchievementProgress(9, 1);
        }
        if (currentStage.id >= 301)
        {
            achievementManager.AddAchievementProgress(10, 1);
        }
        if (currentStage.id >= 302)
        {
            achievementManager.AddAchievementProgress(11, 1);
        }
        if (currentStage.id >= 303)
        {
            achievementManager.AddAchievementProgress(12, 1);
        }
        if (currentStage.id >= 304)
        {
            achievementManager.AddAchievementProgress(13, 1);
        }
        if (UnitManager.instance.hasUnitHPmoreThan10000)
        {
            achievementManager.AddAchievementProgress(15, 1);
        }

        if (currentStage.id >= 10001)
        {
            achievementManager.AddAchievementProgress(16, 1);

            if (SteamAchieveManager.instance != null)
            {
                SteamAchieveManager.instance.UnlockAchievement("ACHIEVEMENT_2");
            }
        }
        if (currentStage.id >= 10010)
        {
            if (SteamAchieveManager.instance != null)
            {
                SteamAchieveManager.instance.UnlockAchievement("ACHIEVEMENT_8");
            }
        }
        if (currentStage.id >= 10049)
        {
            if (SteamAchieveManager.instance != null)
            {
                SteamAchieveManager.instance.UnlockAchievement("ACHIEVEMENT_9");
            }
        }
        if (currentStage.id >= 10100)
        {
            if (SteamAchieveManager.instance != null)
            {
                SteamAchieveManager.instance.UnlockAchievement("ACHIEVEMENT_10");
            }
        }
        // Counts on stages from 10001 when no ground unit was used or whim 7 is active.
        if (!UnitManager.instance.hasUsedGroundUnit || whimManager.CheckWhimActive(7))
        {
            if (currentStage.id >= 10001)
            {
                achievementManager.AddAchievementProgress(17, 1);
            }
        }

        if (LevelManager.instance.currentLevel == 1 && currentStage.id >= 10001)
        {
            achievementManager.AddAchievementProgress(18, 1);
        }

        if (RelicManager.instance.activeRelics.Count == 0 && currentStage.id >= 10001)
        {
            achievementManager.AddAchievementProgress(19, 1);
        }

        if (currentStage.brutalLevel >= 5)
        {
            achievementManager.AddAchievementProgress(20, 1);
        }
        if (currentStage.brutalLevel >= 10)
        {
            achievementManager.AddAchievementProgress(21, 1);
        }
        if (currentStage.brutalLevel >= 15)
        {
            achievementManager.AddAchievementProgress(22, 1);
        }
        if (currentStage.brutalLevel >= 20)
        {
            achievementManager.AddAchievementProgress(23, 1);
        }
        if (currentStage.brutalLevel >= 25)
        {
            achievementManager.AddAchievementProgress(24, 1);
        }

        if (PartsManager.instance.partsDidntOverflow && commanderManager.currentCommander.race == 3 && currentStage.id >= 10001)
        {
            achievementManager.AddAchievementProgress(25, 1);
        }
        if (BuildingManager.instance.MaxOverdriveBuildings >= 14 && currentStage.id >= 10001)
        {
            achievementManager.AddAchievementProgress(26, 1);
        }

        int standingTowerCount = 0;
        foreach (var tower in enemyTower)
        {
            // Towers destroyed as objects read as null and are skipped, as are towers at 0 HP; one
            // standing tower is enough for achievement 27.
            if (tower != null && tower.currentHP > 0)
            {
                standingTowerCount++;
            }
        }
        if (standingTowerCount > 0 && currentStage.id >= 10001)
        {
            achievementManager.AddAchievementProgress(27, 1);
        }

        if (BuildingManager.instance.luggageManager.isluggageAlive && currentStage.id >= 10001)
        {
            achievementManager.AddAchievementProgress(28, 1);
        }

        if (currentStage.brutalLevel >= 50)
        {
            achievementManager.AddAchievementProgress(29, 1);
        }


    }


    /// <summary>
    /// Grants one gear, plus one each for a stage id of 300 or more, a new commander and relic 152,
    /// so one to four gears, each added to GearManager and shown in its own reward slot.
    /// </summary>
    public void RewardGear(int specialStageID = 0)
    {
        Stage passedStage = StageManager.instance.currentChosenStage;

        Gear reward = null; // 初始化为 null

        //关卡第一次通关奖励
        reward = GearManager.instance.GenerateRandomGear(StageManager.instance.currentChosenStage.dropLevel);
        // A special id replaces the first roll, so only the special gear is added.
        if (specialStageID != 0)
        {
            reward = GearManager.instance.GenerateRandomGear(StageManager.instance.currentChosenStage.dropLevel, specialStageID);
        }
        GearManager.instance.AddNewGear(reward);
        GearUIManager.instance.ShowRewardGear_1(reward);

        if (passedStage.id >= 300) //斯塔夫从3阶开始，因此多奖励一件
        {
            Gear reward_3 = GearManager.instance.GenerateRandomGear(StageManager.instance.currentChosenStage.dropLevel);
            GearManager.instance.AddNewGear(reward_3);
            GearUIManager.instance.ShowRewardGear_3(reward_3);
        }

        if (CommanderManager.instance.currentCommander.isNew)
        {
            //新指挥官额外奖励齿轮
            Gear reward_4 = GearManager.instance.GenerateRandomGear(StageManager.instance.currentChosenStage.dropLevel);
            GearManager.instance.AddNewGear(reward_4);
            GearUIManager.instance.ShowRewardGear_4(reward_4);
        }

        if (RelicManager.instance.CheckRelicActive(152))
        {//代谢聚合体额外奖励齿轮
            Gear reward_5 = GearManager.instance.GenerateRandomGear(StageManager.instance.currentChosenStage.dropLevel);
            GearManager.instance.AddNewGear(reward_5);
            GearUIManager.instance.ShowRewardGear_5(reward_5);
        }
    }
    public void ShowMenu()
    {
        if (isGameEnd)
        {
            return;
        }
        Pause();
        menuUI.SetActive(true);
        // Plays the Normal state on layer 0 of the continue button's Animator from its start.
        continueButton.GetComponent<Animator>().Play("Normal", 0, 0f);

    }
    public void ShowTurorial()
    {
        Pause();
        menuUI.SetActive(false);
        tutorialUI.gameObject.SetActive(true);
        tutorialUI.ResetPage();

    }
    public void ChangeHeatID()
    {
        

        //进度条不完整
        if (StageManager.instance.maxCompleteStage.id < 300)
        {
            return;
        }
        // Random.Range with ints excludes the upper bound, so the three picks fall in 1–10, 11–20
        // and 21–30; commanders with ids outside 1–30 are never marked heat.
        StageManager.instance.heatID_1 = UnityEngine.Random.Range(1, 11);
        StageManager.instance.heatID_2 = UnityEngine.Random.Range(11, 21);
        StageManager.instance.heatID_3 = UnityEngine.Random.Range(21, 31);

        foreach (Commander commander in SaveData.instance.commanders)
        {
            if (commander.id == StageManager.instance.heatID_1 || commander.id == StageManager.instance.heatID_2 || commander.id == StageManager.instance.heatID_3)
            {
                commander.isHeat = true;
            }
            else
            {
                commander.isHeat = false;
            }

        }


    }

    public void ShowCodexUI()
    {
        Pause();
        menuUI.SetActive(false);
        codexUI.gameObject.SetActive(true);

    }
    /// <summary>
    /// Each call makes a new instance; SetParent with false keeps the prefab's local position,
    /// rotation and scale under Middle, and if Middle is missing the copy stays at the scene root.
    /// </summary>
    public void OpenSettings()
    {
        // 实例化设置页面 prefab
        GameObject settingsInstance = Instantiate(settingsUI);

        // 查找 "MainCanvas/Middle" 节点
        Transform middle = GameObject.Find("MainCanvas/Middle")?.transform;

        if (middle != null)
        {
            // 将设置页面设置为 "MainCanvas/Middle" 的子节点并保持局部位置不变
            settingsInstance.transform.SetParent(middle, false);
        }
        else
        {
            Debug.LogWarning("找不到名为 'MainCanvas/Middle' 的节点");
        }
    }


    public void Continue()
    {

        // Does nothing after the match ends, so the end screens keep timeScale at 0.
        if (isGameEnd)
        {
            return;
        }
        isPause = false;
        Time.timeScale = adjustedGameSpeed;
        pauseUI.SetActive(false);
        menuUI.SetActive(false);
        // The 2x mask lights only when the restored speed is exactly 2; both 1 and 20 light the 1x
        // mask.
        if (Time.timeScale == 2f)
        {
            speed_0_Mask.gameObject.SetActive(false);
            speed_1_Mask.gameObject.SetActive(false);
            speed_2_Mask.gameObject.SetActive(true);
        }
        else
        {
            speed_0_Mask.gameObject.SetActive(false);
            speed_1_Mask.gameObject.SetActive(true);
            speed_2_Mask.gameObject.SetActive(false);
        }
    }

    public void Pause()
    {
        // The log runs before the checks. With whim 13 active Pause does nothing, so Space,
        // ShowMenu, ShowTurorial and ShowCodexUI leave time running.
        Debug.Log("暂停");
        if (isGameEnd)
        {
            return;
        }
        if (whimManager.CheckWhimActive(13))
        {
            return;
        }
        isPause = true;
        Time.timeScale = 0;
        pauseUI.SetActive(true);
        speed_0_Mask.gameObject.SetActive(true);
        speed_1_Mask.gameObject.SetActive(false);
        speed_2_Mask.gameObject.SetActive(false);
    }

    public void DoubleSpeed()
    {
        Time.timeScale = 2;
        // Storing the speed lets a later Continue restore it, and calling this while paused also
        // unpauses.
        adjustedGameSpeed = 2;
        Continue();
    }

    public void TripleSpeed()
    {
        // 20x speed, which Continue shows with the 1x mask.
        Time.timeScale = 20;
        adjustedGameSpeed = 20;
        Continue();
    }

    public void NormalSpeed()
    {
        Time.timeScale = 1;
        adjustedGameSpeed = 1;
        Continue();
    }

    public void ShowTowerAlert()
    {
        towerAlertText.SetActive(true);
        // Invoke counts scaled time, so the text hides after 5 s of game time and waits while
        // paused; each call schedules its own close.
        Invoke("CloseAlertText", 5);
    }
    private void CloseAlertText()
    {
        towerAlertText.SetActive(false);
    }

    public void WishList()
    {
        // Opens the Steam store link only when Steamworks reports itself initialized; otherwise it
        // only logs.
        if (SteamManager.Initialized)
        {

            Application.OpenURL("steam://store/YOUR_STEAM_APP_ID");
            Debug.Log("跳转到愿望单页面！");
        }
        else
        {
            Debug.Log("Steamworks 未初始化！");
        }
    }

    public void Discussion()
    {
        Application.OpenURL("steam://openurl/https://steamcommunity.com/app/YOUR_STEAM_APP_ID/discussions/");
    }

    /// <summary>
    /// OGRE from a loss. The first minute pays 1 per full 10 s, so 59 s gives 5. After that the
    /// formula is 6 + 10 * (min - 1): 3 min gives 26. Past 5 min it is 6 + 40 * 1.2^(min - 5), so
    /// 10 min gives 105. The result is capped at 1000.
    /// </summary>
    public void AddOGRE()
    {
        float seconds = gameTimer;  // 以秒为单位的当前游戏时长
        float baseOGRE = 0;         // OGRE 的初始基准值

        // Exactly 60 s still takes this branch and gives 6, matching the roughly 6.17 that 61 s
        // gives below, so the curve has no jump.
        if (seconds <= 60)
        {
            // 第一分钟使用固定间隔法：每 10 秒加上 1 OGRE
            baseOGRE = Mathf.FloorToInt(seconds / 10) * 1; // 每 10 秒 1 OGRE
            Debug.Log($"第一分钟: +{baseOGRE} O.G.R.E. (每10秒间隔)");
        }
        else
        {
            // 从第二分钟开始使用合成曲线：从第 6 OGRE 开始，逐渐增加
            float minutes = seconds / 60;
            float initialGrowthRate = 10f;  // 第一阶段（1-5分钟）的固定每分钟增长量
            float transitionFactor = 1.2f;  // 第二阶段（6分钟后）增长速率的增幅
            float maxShift = 5f;            // 合成公式的过渡点，设为 5 分钟

            // Both branches meet at 5 minutes: 6 + 10 * 4 = 46 and 6 + 40 * 1.2^0 = 46.
            if (minutes <= maxShift)
            {
                // 1-5 分钟内，使用固定增长阶段（每分钟增长 10 OGRE）
                baseOGRE = 6 + initialGrowthRate * (minutes - 1);
            }
            else
            {
                // 5 分钟后，进入缓慢增长的加速阶段（每分钟增长量逐步增加）
                baseOGRE = 6 + initialGrowthRate * (maxShift - 1) * Mathf.Pow(transitionFactor, minutes - maxShift);
            }

            // 确保从 2 分钟开始的增长至少为 1 OGRE
            baseOGRE = Mathf.Max(baseOGRE, 1);
            
            // Past about 22.6 minutes, 6 + 40 * 1.2^(m - 5) exceeds 1000, so longer games all give
            // 1000; the first-minute branch never reaches this cap.
            if (baseOGRE > 1000)
            {
                baseOGRE = 1000;
            }
        }

        // The cast truncates, so 6.17 adds 6; the total keeps growing across losses until a win
        // calls ClearOGRE.
        StageManager.instance.currentOGRE += (int)baseOGRE;

        // The first line shows this loss's gain and the second the running total.
        OGREtext.text = LanguageDynamic.CombineText("Fail_OGRE_1", (int)baseOGRE) + "\n" + LanguageDynamic.CombineText("Fail_OGRE_2", StageManager.instance.currentOGRE);
    }

    public void ClearOGRE()
    {
        StageManager.instance.currentOGRE = 0;
    }

    public void ShowUnlockDifficultyUI()
    {

        //完成2阶，给出3阶的提示；
        if (StageManager.instance.currentChosenStage.id == 104)
        {
            unlockDifficultyText.gameObject.SetActive(true);
            unlockDifficultyText.text = LanguageDynamic.CombineText("ChooseStage_DifficultyUnlock_2");
            return;
        }
        if (StageManager.instance.currentChosenStage.id == 304)
        {
            unlockDifficultyText.gameObject.SetActive(true);
            unlockDifficultyText.text = LanguageDynamic.CombineText("ChooseStage_DifficultyUnlock_4");
            return;
        }

        if (StageManager.instance.currentChosenStage.id >= 10001)
        {
            unlockDifficultyText.gameObject.SetActive(true);
            unlockDifficultyText.text = LanguageDynamic.CombineText("ChooseStage_DifficultyUnlock_5");
            return;
        }
    }

}

/*
 * Runs a paid, timed level-up for the player and grants a relic choice on each new level.
 * ButtonLevelUp checks and spends gold, then StartLevelUpProgress swaps the button for a slider.
 * Update advances progressTimer each frame and calls LevelUp once the current level's time runs
 * out. LevelUp raises currentLevel, opens cells, refreshes the UI through UpdateLevelInfo and
 * applies whim, commander and relic side effects. Each level cost is the CostOnLevel entry minus
 * costReduce, clamped at zero. Relic picks are counted in relicChooseAvailableTimes and shown
 * through the choose panel, which pauses the game while it is open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can reach this manager through LevelManager.instance
    /// from Start onward.
    /// </summary>
    public static LevelManager instance { get; private set; }
    public int currentLevel = 1;
    /// <summary>
    /// 等级消费
    /// </summary>

    [HideInInspector]
    public int currentCost;
    /// <summary>
    /// Indexed by currentLevel: entry n is the cost to leave level n, so entry 0 is never read
    /// here.
    /// </summary>
    public List<int> CostOnLevel = new List<int>();
    public GameObject lvUpButton;
    [HideInInspector]
    public bool isProgessing;
    /// <summary>
    /// Seconds of progress needed to leave each level, indexed the same way as CostOnLevel.
    /// </summary>
    public List<float> timeOnLevel = new List<float>();
    public float progressTimer;
    public int maxLevel = 3;
    public TextMeshProUGUI levelText;
    public TextMeshProUGUI costText;
    public TextMeshProUGUI maxText;
    public Slider slider;

    public Button chooseRelicButton;
    public TextMeshProUGUI relicCountText;
    public ChooseRelicPanel chooseRelicPanel;
    [HideInInspector]
    public int relicChooseAvailableTimes;
    [HideInInspector]
    public bool waitingToChoose;
    public int costReduce;
    /// <summary>
    /// Records which color the cost text last got, so UpdateCostTextColor writes the color only
    /// when affordability changes.
    /// </summary>
    private bool waitingGold = true;

    public GameObject alertText;
    public AudioClip alertSound;

    public GameObject levelUpBtn_Fake;
    public CommanderManager commanderManager;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        //计算金钱消费减少
        costReduce = MasteryManager.instance.GetActiveBasicMasteryEffect(7);
        // Whim 27 sets a reduction so large that every level cost clamps to 0.
        if (WhimManager.instance.CheckWhimActive(27))
        {
            costReduce = 1000000;
        }

        chooseRelicButton.gameObject.SetActive(false);

        // The game starts at level 1, so the first cost is entry 1; for example, 300 minus 50
        // gives 250.
        currentCost = CostOnLevel[1] - costReduce;
        if (currentCost <= 0)
        {
            currentCost = 0;
        }
        costText.text = "<sprite=0>" + currentCost.ToString();

        relicChooseAvailableTimes = 0;
        waitingToChoose = false;
        alertText.SetActive(false);
    }

    private void Update()
    {
        UpdateCostTextColor();
        if (isProgessing)
        {
            progressTimer += Time.deltaTime;
            // Fraction of the level's time elapsed; with timeOnLevel[1] = 20, after 10 seconds the
            // slider reads 0.5.
            slider.value = progressTimer / timeOnLevel[currentLevel];
            if (progressTimer >= timeOnLevel[currentLevel])
            {
                LevelUp();
            }
        }
    }

    public void ButtonLevelUp()
    {
        // Clicks are ignored while the hand is busy.
        if (HandManager.instance.isOccupied())
            return;

        int tmpCost = currentCost;
        if (tmpCost <= 0)
        {
            tmpCost = 0;
        }
        // Gold must cover the clamped cost, so a cost of 0 always passes this gold check.
        if (GoldManager.Instance.currentGold >= tmpCost && currentLevel <= maxLevel)
        {
            GoldManager.Instance.SubGold(tmpCost, true);

            StartLevelUpProgress();
            // Whim 30 then gives back half of the gold left after paying; for example, 300 left
            // adds 150.
            if (WhimManager.instance.CheckWhimActive(30))
            {
                GoldManager.Instance.AddGold(GoldManager.Instance.currentGold / 2, true);
            }
        }
    }

    public void StartLevelUpProgress()
    {
        isProgessing = true;

        lvUpButton.SetActive(false);
        costText.gameObject.SetActive(false);
        slider.gameObject.SetActive(true);
    }

    public void LevelUp()
    {
        if (currentLevel >= maxLevel)
            return;

        WhimManager whimManager = WhimManager.instance;

        // The timer is reset and progress cleared before UpdateLevelInfo, which only restores the
        // button when nothing is in progress.
        progressTimer = 0;
        isProgessing = false;

        currentLevel += 1;
        if (currentLevel >= maxLevel)
        {
            levelUpBtn_Fake.SetActive(false);
        }

        CellManager.Instance.OpenCells(7);

        UpdateLevelInfo();

        if (whimManager != null && whimManager.CheckWhimActive(27))
        {
            // The duck spawned under whim 27 depends on the level just reached, from 2 to 5.
            if (currentLevel == 2)
            {
                UnitManager.instance.SpawnEnemyUnit(whimManager.duck2, whimManager.duckSpawnPoint.position);
            }
            if (currentLevel == 3)
            {
                UnitManager.instance.SpawnEnemyUnit(whimManager.duck3, whimManager.duckSpawnPoint.position);
            }
            if (currentLevel == 4)
            {
                UnitManager.instance.SpawnEnemyUnit(whimManager.duck4, whimManager.duckSpawnPoint.position);
            }
            if (currentLevel == 5)
            {
                UnitManager.instance.SpawnEnemyUnit(whimManager.duck5, whimManager.duckSpawnPoint.position);
            }
        }

        // Whim 25 withholds the relic choice that a level-up otherwise grants.
        if ( !(whimManager != null && whimManager.CheckWhimActive(25)) )
        {
            AddNewRelic();
        }


        alertText.SetActive(true);
        AudioManager.Instance.PlayUISound(alertSound, 1f, true);
        // The alert hides itself 5 seconds later through CloseAlertText.
        Invoke(nameof(CloseAlertText), 5f);

        BuildingManager.instance.MaxOverdriveBuildings += 1;
        BuildingManager.instance.UpdateOverdriveText();

        if (whimManager != null && whimManager.CheckWhimActive(17))
        {
            UnitManager.instance.SpawnArmyUnit(whimManager.blackDragon, whimManager.BlackDragonSpawnPoint.position);
        }


        // Commander 28 gains its basic mode-3 part bonus once per level reached.
        if (CommanderManager.instance.currentCommander.id == 28)
        {
            CommanderManager.instance.currentCommander.GetComponent<Commander_28>().mode3_addParts += CommanderManager.instance.currentCommander.GetComponent<Commander_28>().mode3_addParts_basic;
        }

        RelicManager.instance.relic_168_Ready = false;
    }

    public void LevelDown()
    {
        currentLevel -= 1;

        UpdateLevelInfo();
        // For commander 1, dropping back to level 4 shows the progress slider again.
        if (CommanderManager.instance.currentCommander.id == 1 && currentLevel == 4)
        {
            slider.gameObject.SetActive(true);
        }
    }

    public void AddNewRelic()
    {
        relicChooseAvailableTimes += 1;
        UpdateRelicCountText();
        chooseRelicButton.gameObject.SetActive(true);

        if (RelicManager.instance.alertAudio != null)
            AudioManager.Instance.PlayUISound(RelicManager.instance.alertAudio, 2f, true);

        // New relics are only rolled when no choice is pending, so an offered set is not replaced.
        if (!waitingToChoose)
            RelicManager.instance.RandomRelics();
    }

    public void UpdateRelicCountText()
    {
        relicCountText.text = relicChooseAvailableTimes.ToString();
        // A single pending choice shows no number; any other count is shown as digits.
        if (relicChooseAvailableTimes == 1)
        {
            relicCountText.text = "";
        }
    }

    public void UpdateLevelInfo()
    {
        // Commanders 1 and 10 keep their current button and slider layout; for all other
        // commanders it is restored when idle.
        if (commanderManager.currentCommander.id != 1 && commanderManager.currentCommander.id != 10)
        {
            if (!isProgessing)
            {
                lvUpButton.SetActive(true);
                slider.gameObject.SetActive(false);
                costText.gameObject.SetActive(true);
            }
        }


        currentCost = CostOnLevel[currentLevel] - costReduce;

        if (currentCost <= 0)
        {
            currentCost = 0;
        }
        UpdateLevelCostText();

        // This check runs after the button restore above, so reaching max level always hides the
        // button and cost and shows the max label.
        if (currentLevel == maxLevel)
        {
            lvUpButton.SetActive(false);
            maxText.gameObject.SetActive(true);
            costText.gameObject.SetActive(false);
        }
        else
        {
            maxText.gameObject.SetActive(false);
        }
    }

    public void UpdateLevelCostText()
    {
        // Keeps the shown cost from going below zero even when a caller set currentCost directly.
        if (currentCost < 0)
        {
            currentCost = 0;
        }

        levelText.text = LanguageDynamic.CombineText("GameScene_Level", currentLevel.ToString());
        costText.text = "<sprite=0>" + currentCost.ToString();
        UpdateCostTextColor();
    }


    private void UpdateCostTextColor()
    {
        // Called every frame from Update; the cost turns to one color when gold covers it and to
        // another when it no longer does.
        if (waitingGold)
        {
            if (GoldManager.Instance.currentGold >= currentCost)
            {
                waitingGold = false;
                Color newColor1;
                ColorUtility.TryParseHtmlString("#FFFA5E", out newColor1);
                costText.color = newColor1;
            }
        }
        else
        {
            if (GoldManager.Instance.currentGold < currentCost)
            {
                waitingGold = true;
                Color newColor1;
                ColorUtility.TryParseHtmlString("#FF3D5D", out newColor1);
                costText.color = newColor1;
            }
        }
    }

    public void OpenChooseRelicPanel()
    {
        if (HandManager.instance.isOccupied())
            return;

        // The choose button stays hidden and the game stays paused until HideRelicPanel runs.
        chooseRelicButton.gameObject.SetActive(false);
        waitingToChoose = true;
        GameManager.Instance.Pause();
        chooseRelicPanel.gameObject.SetActive(true);
        UpdateChooseRelicPanel();
    }

    public void UpdateChooseRelicPanel()
    {
        //原本的随机遗物改成真，该函数用来显示UI
        Relic r1 = RelicManager.instance.RandomedRelics[0];
        Relic r2 = RelicManager.instance.RandomedRelics[1];
        Relic r3 = RelicManager.instance.RandomedRelics[2];

        chooseRelicPanel.btn1.relic = r1;
        chooseRelicPanel.btn2.relic = r2;
        chooseRelicPanel.btn3.relic = r3;

        chooseRelicPanel.btn1.UpdateButtonDisplay(r1);
        chooseRelicPanel.btn2.UpdateButtonDisplay(r2);
        chooseRelicPanel.btn3.UpdateButtonDisplay(r3);
    }

    public void HideRelicPanel()
    {
        chooseRelicButton.gameObject.SetActive(true);
        chooseRelicPanel.gameObject.SetActive(false);
        // Closing the panel only resumes the game and shows the button again; the pending choice
        // stays open.
        waitingToChoose = true;

        GameManager.Instance.Continue();
    }

    void CloseAlertText()
    {
        alertText.SetActive(false);
    }
}

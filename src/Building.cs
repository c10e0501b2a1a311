/*
 * Runs one placed building on the grid. While enabled it fills a progress bar each frame and, when
 * the bar is full, runs an overridable produce hook and may explode. Subclasses plug in through
 * the protected BuildingSpecial* hooks, which are called from Awake, Start, Update, Produce,
 * enabling, selling, sacrificing, surging, siphoning and the refresh methods. Production speed
 * (race 1) and input cost (race 3) are rebuilt from scratch on each refresh: per-source bonus
 * dictionaries are cleared, neighbours, relics and the commander are queried, and the entries are
 * summed. Race 2 buildings hold a soul count that UpdateSoulText clamps and shows, and race 3
 * buildings switch between running, shutdown and overdrive.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The base versions of the BuildingSpecial* hooks are empty, so a plain Building only advances its
/// bar, spawns the produce effect and rolls for an explosion; all per-building behaviour comes from
/// overrides.
/// </summary>
public class Building : MonoBehaviour
{
    public string buildingName = "默认";
    public string nameKey = "key";
    public string productionText;
    public string productionTextKey = "key";
    public string specialDescText;
    public string specialDescKey = "key";
    /// <summary>
    /// Progress units gained per second before bonuses. With requireProgress at 100, a speed of 20
    /// fills the bar in 5 seconds.
    /// </summary>
    public float basicProduceSpeed;
    public string cardDescKey = "key";
    /// <summary>
    /// Used in Awake: with relic 47 active, buildings of rare 1 or 2 sell for half their gold cost
    /// instead of a tenth.
    /// </summary>
    public int rare = 1;
    /// <summary>
    /// Picks the branch of behaviour. 1 gets speed bonuses and the drag tip, 2 gets soul text, 3
    /// gets the run/shutdown/overdrive switch and input cost.
    /// </summary>
    public int race = 1;
    /// <summary>
    /// Compared against BuildingType constants, usually through CheckBuildingType so that relic
    /// conversions are counted.
    /// </summary>
    public int buildingType = 1;
    public string specialTipsKey;
    public string specialTipsKey2;
    public string specialTipsKey3;
    public string specialTipsKey4;
    public Unit unitPrefab;
    /// <summary>
    /// Feeds sellPrice in Awake and is refunded in full by Explode.
    /// </summary>
    public int goldCost =0;


    [HideInInspector]
    public SpriteRenderer spriteRenderer;
    [HideInInspector]
    public float realProduceSpeed;
    [HideInInspector]
    public float requireProgress = 100f;
    [HideInInspector]
    public float totalSpeedBonus;
    [HideInInspector]
    public BuildingState buildingState;
    [HideInInspector]
    public float currentProgress;
    [HideInInspector]
    public Slider progressBar;
    [HideInInspector]
    public Image progressBarFill;
    [HideInInspector]
    public bool canSummonLuggage=true;
    [HideInInspector]
    public GameObject navmesh;
    [HideInInspector]
    public GameObject interaction;
    [HideInInspector]
    public GameObject TipText_Drag;
    [HideInInspector]
    public GameObject TipText_Switch;
    [HideInInspector]
    public Cell currentCell;
    /// <summary>
    /// Computed once in Awake from goldCost and added as gold by Sell.
    /// </summary>
    [HideInInspector]
    public int sellPrice;
    [HideInInspector]
    public TextMeshProUGUI sellPriceText;
    [HideInInspector]
    public TextMeshProUGUI produceSpeedText;
    /// <summary>
    /// Start buildings are not disabled in Start and skip BuildingSpecialEnable and the entry
    /// effects in TransitionToEnable.
    /// </summary>
    [HideInInspector]
    public bool isStartBuilding;
    /// <summary>
    /// Enemy buildings are never added to or removed from BuildingManager's building list.
    /// </summary>
    [HideInInspector]
    public bool isEnemyBuilding;
    /// <summary>
    /// Set after the first full entry, so disabling and re-enabling the building does not repeat
    /// the battle cry and relic entry effects.
    /// </summary>
    [HideInInspector]
    public bool hasEntered;

    private Collider2D[] adjacentGameObjects;
    /// <summary>
    /// Keyed per source building, so several calls for the same source add into one entry. Cleared
    /// at the start of every RefreshProduceSpeed.
    /// </summary>
    private Dictionary<Building, float> produceSpeedBonusesFromBuildings = new Dictionary<Building, float>();
    private Dictionary<int, float> produceSpeedBonusesFromRelics = new Dictionary<int, float>(); // 来自Relic的加成加Key用Relic编号

    [HideInInspector]
    public BuildingManager buildingManager;
    [HideInInspector]
    public PortalManager portalManager;
    [HideInInspector]
    public RelicManager relicManager;
    [HideInInspector]
    public CellManager cellManager;
    [HideInInspector]
    public CommanderManager commanderManager;

    [HideInInspector]
    private Collider2D[] adjacentColliders;

    [Header("恶魔建筑")]
    public int currentSoul;

    /// <summary>
    /// Commander 19 raises this by 1001 to 2000. UpdateSoulText shows a bare count for both 999 and
    /// 2000, and "count/limit" for any other value.
    /// </summary>
    [HideInInspector]
    public int soulLimit = 999;

    /// <summary>
    /// Souls spent per unit queued in SacrificeSoulToUnit.
    /// </summary>
    public int costSoul;
    public bool canSurge;
    public bool canSacrifice;

    [Header("矮人建筑")]
    public int basicInputCost;
    /// <summary>
    /// Picks the sprite tag returned by GetInputCostIcon (1 to 5).
    /// </summary>
    public int inputCostType;
    /// <summary>
    /// A fractional change to basicInputCost; -0.2 means 20% cheaper. GetTotalInputCostBonus never
    /// lets it drop below -1.
    /// </summary>
    public float inputCostTotalBonus = 1f;
    [HideInInspector]
    public float permenantCostBonus;
    public int currentInputCost;

    /// <summary>
    /// After any successful TurnTo* call, exactly one of isRunning, isShutdown and isOverdrive is
    /// true. canSwitch false blocks state changes, but some speed changes still apply.
    /// </summary>
    public bool canSwitch = true;
    public bool isRunning = true;
    public bool isShutdown = false;
    public bool isOverdrive = false;

    [HideInInspector]
    public Slider progressBar_Dwalf;
    [HideInInspector]
    public Image progressBarFill_Dwalf;
    [HideInInspector]
    public GameObject button_1_run;
    [HideInInspector]
    public GameObject button_1_shutdown;
    [HideInInspector]
    public GameObject button_2_run;
    [HideInInspector]
    public GameObject button_2_overdrive;
    [HideInInspector]
    public TextMeshProUGUI inputCostBonusText;

    /// <summary>
    /// Same accumulate-per-source scheme as the speed dictionaries, cleared at the start of every
    /// RefreshInputCost.
    /// </summary>
    private Dictionary<Building, float> inputCostDecreaseFromBuildings = new Dictionary<Building, float>();
    private Dictionary<int, float> inputCostDecreaseFromRelics = new Dictionary<int, float>(); // 来自Relic的加成加Key用Relic编号

    [Header("以下是建筑各自特殊参数")]
    [Range(0, 1)]
    public float _________________;

    [HideInInspector]
    public int explodeRate;//爆炸概率

    /// <summary>
    /// Caches the singletons, sets the sell price and finds child objects by fixed names. The
    /// prefab must contain Nav, Interaction, ProgressCanvas/ProgressBar/Fill Area/Fill,
    /// HealthCanvas/Text, ButtonCanvas/ButtonSell/Gold and Sprite, plus the race 1 or race 3
    /// extras. If a name is missing, Transform.Find returns null and the chained .gameObject
    /// throws.
    /// </summary>
    void Awake()

    {
    

        // The manager singletons must already exist when this Awake runs; portalManager is read
        // off BuildingManager right away.
        buildingManager = BuildingManager.instance;
        portalManager = buildingManager.portalManager;
        relicManager = RelicManager.instance;
        cellManager = CellManager.Instance;
        commanderManager = CommanderManager.instance;

        //钱数赋值
        //金币遗物
        if (relicManager.CheckRelicActive(47) && rare <= 2)
        {
            // Integer division rounds down: goldCost 15 gives 7 here and 1 in the else branch.
            sellPrice = goldCost / 2;
        }
        else
        {
            sellPrice = goldCost / 10;
        }



        #region 获取组件
        navmesh = transform.Find("Nav").gameObject;
        interaction= transform.Find("Interaction").gameObject;

        progressBar = transform.Find("ProgressCanvas").gameObject.transform.Find("ProgressBar").gameObject.GetComponent<Slider>();
        progressBarFill = transform.Find("ProgressCanvas").gameObject.transform.Find("ProgressBar").gameObject.transform.Find("Fill Area").gameObject.transform.Find("Fill").gameObject.GetComponent<Image>();

        produceSpeedText=transform.Find("HealthCanvas").gameObject.transform.Find("Text").gameObject.GetComponent<TextMeshProUGUI>();
        sellPriceText=transform.Find("ButtonCanvas").gameObject.transform.Find("ButtonSell").gameObject.transform.Find("Gold").gameObject.GetComponent<TextMeshProUGUI>();
        // Written here from the price just computed; later changes to sellPrice do not update this
        // label by themselves.
        sellPriceText.text = "+" + sellPrice.ToString() + "<sprite=0>";

        
        #endregion

        // Race 1 speed is later rebuilt by RefreshProduceSpeed, and race 3 by the TurnTo* methods.
        realProduceSpeed = basicProduceSpeed;

        spriteRenderer = transform.Find("Sprite").gameObject.GetComponent<SpriteRenderer>();


        //侏儒生产文本读取
        productionText = LanguageDynamic.CombineText(productionTextKey);
        if (race == 1)
        {
            // Race 1 builds its description from specialDescKey; other races use cardDescKey.
            specialDescText = LanguageDynamic.CombineText(specialDescKey);
        }
        else
        {
            specialDescText = LanguageDynamic.CombineText(cardDescKey);
        }
      

        //是基础建筑才保留拖拽文本
        if (race == 1)
        {
            TipText_Drag = transform.Find("ButtonCanvas").gameObject.transform.Find("Text_Drag").gameObject;
            if (TipText_Drag != null)
            {
                TipText_Drag.SetActive(true);
            }
        }

        if(race == 3)
        {
            // Only race 3 prefabs are expected to have the switch tip, the second progress bar,
            // the four run/shutdown/overdrive buttons and the input cost text.
            TipText_Switch = transform.Find("ButtonCanvas").gameObject.transform.Find("Text_Switch").gameObject;
            progressBar_Dwalf = transform.Find("ProgressCanvas").gameObject.transform.Find("ProgressBar_dwalf").gameObject.GetComponent<Slider>();
            progressBarFill_Dwalf = transform.Find("ProgressCanvas").gameObject.transform.Find("ProgressBar_dwalf").gameObject.transform.Find("Fill Area").gameObject.transform.Find("Fill").gameObject.GetComponent<Image>();
            button_1_run = transform.Find("ButtonCanvas").gameObject.transform.Find("Button1_run").gameObject;
            button_1_shutdown = transform.Find("ButtonCanvas").gameObject.transform.Find("Button1_stop").gameObject;
            button_2_run = transform.Find("ButtonCanvas").gameObject.transform.Find("Button2_run").gameObject;
            button_2_overdrive = transform.Find("ButtonCanvas").gameObject.transform.Find("Button2_over").gameObject;
            inputCostBonusText = transform.Find("HealthCanvas").gameObject.transform.Find("InputCostText").gameObject.GetComponent<TextMeshProUGUI>();
        }

        // Runs last so that overrides can use every reference cached above.
        BuildingSpecialAwake();
    }
    /// <summary>
    /// Any building that is not a start building begins disabled, and TransitionToEnable is what
    /// later activates it. The hook and the bar colour follow.
    /// </summary>
    private void Start()
    {


        if (!isStartBuilding)
        {
            TransitionToDisable();
        }
       

        BuildingSpecialStart();
        SetFillColor();
        if (race == 3 && basicProduceSpeed != 0)
        {
            // A race 3 building with a nonzero base speed starts with the shutdown and overdrive
            // buttons visible, which matches its default running state.
            button_1_shutdown.SetActive(true);
            button_2_overdrive.SetActive(true);
        }

        if (commanderManager.currentCommander.id == 19)// 咕噜噜男爵，所有建筑灵魂上限提高
        {
            // 999 + 1001 = 2000, a value UpdateSoulText shows without a "/limit" suffix.
            soulLimit += 1001;
        }
    }

    void Update()
    {
        // Any state other than Disable or Enable does nothing each frame.
        switch (buildingState)
        {
            case BuildingState.Disable:
            DisableUpdate();
                return;
            case BuildingState.Enable:
            EnableUpdate();
                return;
        }
    }

    private void DisableUpdate()
    {
        BuildingSpecialDisableUpdate();
    }

    private void EnableUpdate()
    {

        // Frame-rate independent. At speed 25, a bar of 100 fills in about 4 seconds.
        currentProgress += realProduceSpeed * Time.deltaTime;
        BuildingSpecialUpdate();
        if(race!=3)
        {
            // Race 3 buildings hide this bar and drive progressBar_Dwalf instead.
            progressBar.maxValue = requireProgress;
            progressBar.value = currentProgress;
        }
        if (race == 3 && progressBar_Dwalf != null)
        {
            progressBar_Dwalf.maxValue = requireProgress;
            progressBar_Dwalf.value = currentProgress;
        }
        if (currentProgress >= requireProgress)
        {
            // Reset before Produce, so any overshoot (99 + 5 = 104) is dropped rather than carried
            // into the next cycle.
            currentProgress = 0;
            Produce();
        }
    }

    protected virtual void BuildingSpecialAwake()
    {
    }
    protected virtual void BuildingSpecialStart()
    {
    }

    protected virtual void BuildingSpecialUpdate()
    {

    }

    protected virtual void BuildingSpecialDisableUpdate()
    {

    }

    /// <summary>
    /// Order: the subclass hook first, then the shared effect, then the explosion roll. A building
    /// that explodes has still produced this cycle.
    /// </summary>
    public void Produce()
    {
        BuildingSpecialProduce(); // 调用BuildingSpecialProduce方法

        Instantiate(buildingManager.produceEffect, transform.position, Quaternion.identity);

        //爆炸兜底
        if (explodeRate > 0 || buildingManager.explodeRate > 0)
        {
            int rate = explodeRate + buildingManager.explodeRate;
            // The integer overload gives 1 to 100. The building explodes when rate >= roll, so a
            // combined rate of 5 explodes on 5% of productions and any rate of 100 or more always
            // does.
            int diceNum = UnityEngine.Random.Range(1, 101);//半闭半开区间
            if (rate >= diceNum)
            {
                Explode();
            }
        }
    }

    protected virtual void BuildingSpecialProduce()
    {
    }

    protected virtual void BuildingSpecialEnable()
    {
    }

    protected virtual void BuildingSpecialBattleCry()
    {

    }

    protected virtual void BuildingSpecialSell()
    {
    }

    /// <summary>
    /// canSacrifice only gates the visual effect. The hook and the soul text refresh run either
    /// way.
    /// </summary>
    public void Sacrifice()
    {
        if (canSacrifice)
        {
            Instantiate(buildingManager.sacrificeEffect, transform.position, Quaternion.identity);

        }
        BuildingSpecialSacrifice();
        UpdateSoulText();
    }

    /// <summary>
    /// Turns stored souls into queued units at the portal, costSoul souls each. Nothing happens
    /// without a unitPrefab.
    /// </summary>
    public void SacrificeSoulToUnit()
    {

        //传送门辅助
        if (unitPrefab == null)
        {
            return;
        }

        // Relic 121 queues exactly one unit and returns without spending any souls.
        if (relicManager.CheckRelicActive(121))
        {
            portalManager.AddUnitInfo(unitPrefab, transform.position);
            return;
        }

        if (relicManager.CheckRelicActive(122))
        {
            // Uses the count from before spending, with integer division. 100 souls at cost 10
            // gives 2 extra units, and the loop below then queues 10 more and leaves 0.
            int extraCount = currentSoul / costSoul / 4;
            for (int i = 0; i < extraCount; i++)
            {
                portalManager.AddUnitInfo(unitPrefab, transform.position);
            }
        }

        // Spends costSoul per unit until the stock is below cost: 25 souls at cost 10 queue two
        // units and leave 5.
        while (currentSoul >= costSoul)
        {
            if (unitPrefab != null)
            {
                currentSoul -= costSoul;
                portalManager.AddUnitInfo(unitPrefab,transform.position);
            }
        }
    }

    protected virtual void BuildingSpecialSacrifice()
    {
    }

    /// <summary>
    /// Unlike Sacrifice, canSurge false also skips the hook.
    /// </summary>
    public void Surge()
    {
        if (!canSurge)
        {
            return;
        }

        Instantiate(buildingManager.surgeEffect, transform.position, Quaternion.identity);
        BuildingSpecialSurge();
        UpdateSoulText();
    }

    protected virtual void BuildingSpecialSurge()
    {
    }

    /// <summary>
    /// Only race 2 buildings show souls. Other code that changes currentSoul relies on this call to
    /// clamp it to 0..soulLimit.
    /// </summary>
    public void UpdateSoulText()
    {
        if (race != 2)
        {
            return;
        }

        if (currentSoul > soulLimit)
        {
            currentSoul = soulLimit;
        }

        if (currentSoul < 0)
        {
            currentSoul = 0;
        }

        produceSpeedText.gameObject.SetActive(true);

        if (currentSoul == 0)
        {
            // A single space blanks the label while keeping it active.
            produceSpeedText.text = " ";
        }
        else
        {
            if (soulLimit == 999||soulLimit==2000)
            {
                produceSpeedText.text = currentSoul.ToString();
            }
            else
            {
                // For example "50/300" when soulLimit has been changed to 300.
                produceSpeedText.text = currentSoul.ToString()+"/"+soulLimit.ToString();
            }
        }

        //路霸无限灵魂
        if (commanderManager.currentCommander.id == 20 && commanderManager.currentCommander.GetComponent<Commander_20>().type > 2)
        {
            produceSpeedText.text = " ";
        }

    }

    /// <summary>
    /// Takes all of the target's souls. Relic 120 adds 15% of the amount, relics 170 and 172 each
    /// subtract 70% (rounded), and commander 20 with type above 6 adds half (integer division).
    /// With 100 souls and relics 120 and 170: 100 + 15 - 70 = 45. Results below 0 are clamped by
    /// UpdateSoulText at the end.
    /// </summary>
    public void Siphon(Building targetBuilding)
    {
        if (targetBuilding == null || targetBuilding == this)
        {
            return;
        }

        int siphonSoul=targetBuilding.currentSoul;

        currentSoul += siphonSoul;
        if (relicManager.CheckRelicActive(120))
        {
            currentSoul += Mathf.RoundToInt(siphonSoul * 0.15f);
        }

        //地狱低温冰霜
        if (relicManager.CheckRelicActive(170))
        {
            currentSoul -= Mathf.RoundToInt(siphonSoul * 0.7f);
        }

        if (relicManager.CheckRelicActive(172))
        {
            currentSoul -= Mathf.RoundToInt(siphonSoul * 0.7f);
        }

        if (commanderManager.currentCommander.id == 20 && commanderManager.currentCommander.GetComponent<Commander_20>().type > 6)
        {
            currentSoul += siphonSoul / 2;
        }

        // Zeroed before BeSiphoned so that the target's own UpdateSoulText shows the emptied
        // count.
        targetBuilding.currentSoul = 0;
        targetBuilding.BeSiphoned(siphonSoul);
        portalManager.SpawnSiphonEffect(targetBuilding.transform.position, transform.position);
        UpdateSoulText();
    }

    /// <summary>
    /// After refreshing its text, every DefiledTree in this building's row gets its addSoul amount.
    /// The row comes from GetBuildingsInLine, which includes this building if it is registered.
    /// </summary>
    public void BeSiphoned(int siphonSoul)//被吸取时的效果
    {
        UpdateSoulText();
        //枯树补充灵魂

        List<Building> buildingsInLine = GetBuildingsInLine();
        foreach (var building in buildingsInLine)
        {
             DefiledTree tree=building.GetComponent<DefiledTree>();
            if (tree != null)
            {
                tree.AddSoul(tree.addSoul,true);
            }
        }

        BuildingSpecialBeSiphoned(siphonSoul);
    }

    protected virtual void BuildingSpecialBeSiphoned(int siphonSoul)//被吸取时的效果
    {

    }

    /// <summary>
    /// Negative counts subtract without floating text. Positive counts show a number 0.4 units
    /// below the building when floatnumber is true.
    /// </summary>
    public void AddSoul(int soulCount,bool floatnumber=true, bool flyToUI = true)
    {
        currentSoul+= soulCount;
        UpdateSoulText();
        if (soulCount > 0&&floatnumber==true)
        {
            string text = "<color=#CD84FF>+" + soulCount + "</color>" + "<sprite=6>";
            var targetPos = transform.position;
            targetPos.y -= 0.4f;
            ProduceNumberController.instance.SpawnProduceText(text, targetPos);
        }

       

    }

    /// <summary>
    /// The body only runs when coming from Disable. The navmesh, manager and cell refreshes at the
    /// end run on every call.
    /// </summary>
    public void TransitionToEnable()
    {
        if (buildingState == BuildingState.Disable)
        {
            buildingState = BuildingState.Enable;
            // 添加到BuildingManager列表
            if (!isEnemyBuilding)
            {
                buildingManager.AddToBuildingList(this);
            }
            // 恢复Collider的启用状态
            GetComponent<Collider2D>().enabled = true;
            // Race 3 shows the second bar only when canSwitch is true; the normal bar stays
            // hidden.
            if (race == 3)
            {
                progressBar.gameObject.SetActive(false);
                if (canSwitch == true)
                {
                    progressBar_Dwalf.gameObject.SetActive(true);
                }
            }
            else
            {
                progressBar.gameObject.SetActive(true);
            }
            navmesh.SetActive(true);
            interaction.SetActive(true);
            if (race == 2)
            {
                UpdateSoulText();
            }

            if (!isStartBuilding)
            {
                BuildingSpecialEnable();

                if (hasEntered == false)
                {
                    // Relic 11 runs the entry loop twice, and each pass repeats the relic triggers
                    // below. With relics 11 and 119, a race 2 building gains 120 souls.
                    int battleCryNumber = 1;
                    if (relicManager.CheckRelicActive(11))
                    {
                        battleCryNumber = 2;
                    }
                    for (int i = 0; i < battleCryNumber; i++)
                    {
                        BuildingSpecialBattleCry();
                        //拜米奇准备
                        if (relicManager.CheckRelicActive(32))
                        {
                            cellManager.OpenCells(1);
                        }

                        //骸骨秤Get
                        if (relicManager.CheckRelicActive(119) && race == 2)
                        {
                            AddSoul(60);
                        }

                        //夜壶
                        if (relicManager.CheckRelicActive(171))
                        {
                            // Each pass lowers the portal time by 0.1, floored at 10.
                            portalManager.requireTime -= 0.1f;
                            if (portalManager.requireTime < 10)
                            {
                                portalManager.requireTime = 10;
                            }
                        }

                        //放置奖励建筑
                        if (relicManager.relic_150_Ready == true)
                        {
                            for (int j = 0; j < 6; j++)
                            {
                                RewardCardManager.Instance.AddRewardBuilding(this, 1);
                            }

                            if (relicManager.CheckRelicActive(11))
                            {
                                for (int j = 0; j < 6; j++)
                                {
                                    RewardCardManager.Instance.AddRewardBuilding(this, 1);
                                }
                            }
                            relicManager.relic_150_Ready = false;
                        }
                    }
                    

                    // Entering a race 3 building resets currentOutput to basicOutput on every
                    // building with these two name keys. Those buildings must carry the matching
                    // components.
                    if (race == 3) 
                    {
                        foreach (Building building in buildingManager.buildingList)
                        {
                            if (building.nameKey == "BuildingName_191")
                            {
                                building.GetComponent<Commander_30_Hotel>().currentOutput = building.GetComponent<Commander_30_Hotel>().basicOutput;
                            }
                            if (building.nameKey == "BuildingName_192")
                            {
                                building.GetComponent<Commander_30_Airport>().currentOutput = building.GetComponent<Commander_30_Airport>().basicOutput;
                            }
                        }
                    }
                    hasEntered = true;
                }
            }
        }
        // Runs after the state change so that the navmesh, every building's bonuses and the cell
        // colours see this building as enabled.
        NavMeshManager.instance.UpdateNavmesh();
        buildingManager.AllRefresh();
        CellManager.Instance.RefreshAllCellCollor();

        //修炼基地彩蛋
        if (!isStartBuilding)
        {
            // Through CheckBuildingType, so a building that only counts as Light because of a
            // relic would also qualify.
            if (CheckBuildingType(BuildingType.Light))
            {
                buildingManager.hasUsedEconomyBuildings = true;
            }
        }

    }

    /// <summary>
    /// Removes the building from the manager list only if it was enabled; the rest always runs.
    /// Called from Start for unplaced buildings and from Sell.
    /// </summary>
    public void TransitionToDisable()
    {
        if (buildingState == BuildingState.Enable)
        {
            // 从BuildingManager列表移除
            if (!isEnemyBuilding)
            {
                buildingManager.RemoveFromBuildingList(this);
            }
        }
        navmesh.SetActive(false);
        interaction.SetActive(false);
        // Rebuilt after the Nav child is switched off so that the building no longer blocks paths.
        NavMeshManager.instance.UpdateNavmesh();
        // 关闭Collider的启用状态
        GetComponent<Collider2D>().enabled = false;
        buildingState = BuildingState.Disable;
        progressBar.gameObject.SetActive(false);
        if (race == 3)
        {
            progressBar_Dwalf.gameObject.SetActive(false);
        }
        if (produceSpeedText != null)
        {
            produceSpeedText.gameObject.SetActive(false);
        }

        buildingManager.AllRefresh();
        // The cell can be null before the building has been placed.
        if (currentCell != null)
        {
            currentCell.SetCellColor();
        }
    }

    /// <summary>
    /// When the army is full, only a customUnit whose nameKey is "UnitName_9999" gets through.
    /// Otherwise the priority is: a crypt's skeleton archer, then a raider camp's unit, then
    /// customUnit, then unitPrefab. The crypt and raider camp cases replace customUnit too.
    /// </summary>
    public void SpawnUnit(Unit customUnit=null)
    {

        // 判断军队是否已满，如果已满则不会生成新的单位
        if (UnitManager.instance.armyUnitList.Count >= UnitManager.instance.armyUnitLimit)
        {
           
            if(customUnit == null)
            {
                return;
            }
            if(customUnit.nameKey != "UnitName_9999")
            {
                return;
            }
        }

        bool hasCrypt = false;
        // A crypt anywhere in the list only enables the check. CheckCrypt still needs one inside
        // the 4x4 box around this building, otherwise the code falls through.
        foreach (Building building in buildingManager.buildingList)
        {
            if (building.nameKey == "BuildingName_39")
            {
                hasCrypt = true;
                break;
            }
        }

        // 如果列表中有Crypt则调用方法
        if (hasCrypt)
        {
            Unit cryptUnit= CheckCrypt();
            if (cryptUnit != null)
            {
                // 获取生成单位的位置
                Vector3 spawnPosition = transform.position + Vector3.right * UnityEngine.Random.Range(0.4f, 0.5f) + Vector3.up * UnityEngine.Random.Range(-0.3f, 0.3f);

                // 生成单位
                Unit unitInstance = Instantiate(cryptUnit, spawnPosition, Quaternion.identity);
                UnitInitialize(unitInstance);
                return;
            }

        }

        bool hasRaiderCamp = false;
        foreach (Building building in buildingManager.buildingList)
        {
            if (building.nameKey == "BuildingName_123")
            {
                hasRaiderCamp = true;
                break;
            }
        }

        if(hasRaiderCamp)
        {
            Unit raiderUnit = CheckRaider();
            if (raiderUnit != null)
            {
                // 获取生成单位的位置
                Vector3 spawnPosition = transform.position + Vector3.right * UnityEngine.Random.Range(0.4f, 0.5f) + Vector3.up * UnityEngine.Random.Range(-0.3f, 0.3f);

                // 生成单位
                Unit unitInstance = Instantiate(raiderUnit, spawnPosition, Quaternion.identity);
                UnitInitialize(unitInstance);
                return;
            }
        }
        if (customUnit != null)
        {
            // 获取生成单位的位置
            Vector3 spawnPosition = transform.position + Vector3.right * UnityEngine.Random.Range(0.4f, 0.5f) + Vector3.up * UnityEngine.Random.Range(-0.3f, 0.3f);

            // 生成单位
            Unit unitInstance = Instantiate(customUnit, spawnPosition, Quaternion.identity);
            UnitInitialize(unitInstance);
        }
        else if (unitPrefab != null)  //根据单位预制体生成单位
        {
            // 获取生成单位的位置
            Vector3 spawnPosition = transform.position + Vector3.right * UnityEngine.Random.Range(0.4f, 0.5f) + Vector3.up * UnityEngine.Random.Range(-0.3f, 0.3f);

            // 生成单位
            Unit unitInstance = Instantiate(unitPrefab, spawnPosition, Quaternion.identity);
                UnitInitialize(unitInstance);
        }
        else
        {
            Debug.LogWarning("要生产但是没有建筑预制体：" + nameKey);
        }
    }

    /// <summary>
    /// 特殊单位生成后的初始化
    /// </summary>
    /// <param name="unit"></param>
    public void UnitInitialize(Unit unit)
    {
        // 将单位推进UnitManager
        unit.SetFactionArmy();
        unit.SetAttributeBonus();
        UnitManager.instance.AddToArmyList(unit);

        bool hasMCenter = false;
        foreach (Building building in buildingManager.buildingList)
        {
            if (building.nameKey == "BuildingName_117")
            {
                hasMCenter = true;
                break;
            }
        }

        // Applied once, however many of these buildings exist.
        if (hasMCenter)
        {
            unit.currentAtk += 10;
            unit.armour += 5;
        }

        // In race 3, each qualifying building in this column adds its bonus only while shut down,
        // and copies stack. The 20% attack bonus is taken from basicAtk, so basicAtk 50 adds 10.
        if (race == 3)
        {
            List<Building> buildingsInColumn = GetBuildingsInColumn();
            foreach (var building in buildingsInColumn)
            {
                if (building.nameKey == "BuildingName_88")
                {
                    if (building.isShutdown == false)
                    {
                        continue;
                    }
                    unit.maxHP += 20;
                    unit.currentHP += 20;
                }
                if (building.nameKey == "BuildingName_92")
                {
                    if (building.isShutdown == false)
                    {
                        continue;
                    }
                    unit.currentAtk += unit.basicAtk * 0.2f;
                }
                if (building.nameKey == "BuildingName_93")
                {
                    if (building.isShutdown == false)
                    {
                        continue;
                    }
                    unit.armour += 4f;
                }
            }
        }
        
    }

    /// <summary>
    /// Race 1 only. Every bonus is rebuilt from scratch, so removed sources disappear on the next
    /// refresh.
    /// </summary>
    public void RefreshProduceSpeed()
    {
        if (race != 1)
        {
            return;
        }

        produceSpeedBonusesFromBuildings.Clear();
        produceSpeedBonusesFromRelics.Clear();

        // Neighbours sit 2 units away (see GetLeftBuilding), so this 4x4 box reaches the adjacent
        // cells, diagonals included, and this building's own collider.
        adjacentColliders = Physics2D.OverlapBoxAll(transform.position, new Vector2(4f, 4f), 0f);

        CheckMarket();
        CheckExchangeStation();
        CheckNecroSpire();
        CheckCastle();
        if (buildingType == BuildingType.Cloak)
        {
            // Uses a direct type check, so relic type conversions do not make a building eligible
            // here.
            CheckFertilizer();
        }
        CheckRelics();

        BuildingSpecialProductionSpeedBonus();

        totalSpeedBonus = GetTotalProductionSpeedBonus();

        // Basic 20 with bonuses +0.3 and -0.5 gives a total of -0.2, so 20 x 0.8 = 16. A total
        // below -1 would give a negative speed, which is clamped to 0 below.
        realProduceSpeed = basicProduceSpeed *(1+ totalSpeedBonus);

        if (realProduceSpeed < 0)
        {
            realProduceSpeed = 0;
        }

        if (produceSpeedText != null)
        {
            // Shown only when there is some bonus and the bar is not scaled to zero width. A total
            // of 0.25 shows "125%".
            if (totalSpeedBonus != 0 && progressBar.transform.localScale.x != 0)
            {
                float textPercent = Mathf.Round(100f * (1+ totalSpeedBonus));
                if (textPercent < 0)
                {
                    textPercent = 0;
                }
                produceSpeedText.text = textPercent.ToString() + "%";
                produceSpeedText.gameObject.SetActive(true);
            }
            else
            {
                produceSpeedText.gameObject.SetActive(false);
            }
        }

    }


    /// <summary>
    /// Race 1 only; all of the work is in the subclass hook.
    /// </summary>
    public void RefreshProduction()
    {
        if(race != 1)
        {
            return;
        }

        BuildingSpecialProductionRefresh();

    }

    /// <summary>
    /// Adding twice for the same source sums the values. CheckCastle relies on this to combine its
    /// global and adjacent amounts into one entry.
    /// </summary>
    public void AddProductionSpeedBonusFromBuildings(Building building, float bonus)
    {
        if (!produceSpeedBonusesFromBuildings.ContainsKey(building))
        {
            produceSpeedBonusesFromBuildings.Add(building, 0f);
        }

        produceSpeedBonusesFromBuildings[building] += bonus;
    }

    public void AddProductionSpeedBonusFromRelics(int relic, float bonus)
    {
        if (!produceSpeedBonusesFromRelics.ContainsKey(relic))
        {
            produceSpeedBonusesFromRelics.Add(relic, 0f);
        }

        produceSpeedBonusesFromRelics[relic] += bonus;
    }

    protected virtual void BuildingSpecialProductionSpeedBonus()
    {

    }

    protected virtual void BuildingSpecialProductionRefresh()
    {

    }

    /// <summary>
    /// A plain sum with no floor, unlike GetTotalInputCostBonus, which stops at -1.
    /// RefreshProduceSpeed clamps the resulting speed instead.
    /// </summary>
    public float GetTotalProductionSpeedBonus()
    {
        float totalBonus = 0f;

        foreach (var bonus in produceSpeedBonusesFromBuildings.Values)
        {
            totalBonus += bonus;
        }
        foreach (var bonus in produceSpeedBonusesFromRelics.Values)
        {
            totalBonus += bonus;
        }

        return totalBonus;
    }

    public void Sell()
    {
        // Selling is refused while this is the only registered building.
        if(buildingManager.buildingList.Count == 1)
        {
            return;
        }
        // Relic 12 runs the per-sale effects twice. sellPrice itself is still paid once, after the
        // loop.
        int sellNumber = 1;
        if (relicManager.CheckRelicActive(12))
        {
            sellNumber = 2;
        }

        for (int i = 0; i < sellNumber; i++)
        {
            BuildingSpecialSell();
            if (relicManager.CheckRelicActive(32))
            {
                cellManager.CloseCells(1);
            }
            if (relicManager.CheckRelicActive(46))
            {
                CardShopManager.instance.CurrendCardsCostOff(0.5f);
            }
            if (relicManager.CheckRelicActive(126))
            {
                // Pays twice the stored souls per pass, so 4x with relic 12.
                GoldManager.Instance.AddGold(currentSoul * 2);
            }

            //出售奖励建筑
            if(WhimManager.instance.CheckWhimActive(21) && WhimManager.instance.whim_21_done == false)
            {
                interaction.GetComponent<BuildingInteraction>().buttonCanvas.SetActive(false);
                RewardCardManager.Instance.AddRewardBuilding(this, 1);
                RewardCardManager.Instance.AddRewardBuilding(this, 1);
                RewardCardManager.Instance.AddRewardBuilding(this, 1);
                RewardCardManager.Instance.AddRewardBuilding(this, 1);
                RewardCardManager.Instance.AddRewardBuilding(this, 1);
                WhimManager.instance.whim_21_done = true;
            }
        }

        // The building leaves the manager list before it is destroyed, so refreshes no longer
        // count it.
        TransitionToDisable();

        // Captured before Destroy. Unity destroys the object at the end of the frame, so the lines
        // below still run. currentCell must be set by this point.
        var cell = currentCell;

        GoldManager.Instance.AddGold(sellPrice);
        Destroy(this.gameObject);

        cell.currentCellBuilding = null;
        cell.SetCellColor();
    }

    public void CheckMarket()
    {
        // Market bonuses reach Light or Rune buildings, including relic conversions.
        if (!CheckBuildingType(BuildingType.Light) && !CheckBuildingType(BuildingType.Rune))
        {
            return;
        }

        foreach (Collider2D collider in adjacentColliders)
        {
            TownCenter marketBuilding = collider.GetComponent<TownCenter>();
            if (marketBuilding != null)
            {
                if (marketBuilding.buildingState == BuildingState.Enable)
                {
                    // Each enabled TownCenter in the box adds its addPercent as its own entry.
                    AddProductionSpeedBonusFromBuildings(marketBuilding, marketBuilding.addPercent);
                }
            }
        }
    }

    public void CheckExchangeStation()
    {
        // Applies to any race 1 building, whatever its type, when the enabled building directly to
        // its left is an exchange station.
        Building leftBuilding=GetLeftBuilding();
        if (leftBuilding != null)
        {
            Commander_1_3 exStation = leftBuilding.GetComponent<Commander_1_3>();
            if (exStation != null)
            {
                AddProductionSpeedBonusFromBuildings(exStation, exStation.speedBonusFromLeft);
            }
        }
    }

    public void CheckNecroSpire()
    {
        // Only under commander 4. Every enabled spire anywhere subtracts its decreasePercent, so
        // two spires at 0.1 give -0.2.
        if (commanderManager.currentCommander.id != 4)
        {
            return;
        }

        foreach (Building building in buildingManager.buildingList)
        {
            Commander_4_Necrospire spire = building.GetComponent<Commander_4_Necrospire>();
            if (spire != null)
            {
                if (spire.buildingState == BuildingState.Enable)
                {
                    AddProductionSpeedBonusFromBuildings(spire, (-1f) * spire.decreasePercent);
                }
            }
        }
    }

    /// <summary>
    /// Every enabled castle slows all race 1 buildings, and adjacent ones add increase + decrease
    /// on the same key. With decrease 0.2 and increase 0.3, a distant building gets -0.2 and an
    /// adjacent one gets -0.2 + 0.5 = +0.3.
    /// </summary>
    public void CheckCastle()
    {

        foreach (Building building in buildingManager.buildingList)
        {
            Commander_6_Castle castle = building.GetComponent<Commander_6_Castle>();
            if (castle != null)
            {
                if (castle.buildingState == BuildingState.Enable)
                {
                    AddProductionSpeedBonusFromBuildings(castle, (-1f) * castle.decreasePercent);
                }
            }
        }

        foreach (Collider2D collider in adjacentColliders)
        {
            Commander_6_Castle castle = collider.GetComponent<Commander_6_Castle>();
            if (castle != null)
            {
                if (castle.buildingState == BuildingState.Enable)
                {
                    AddProductionSpeedBonusFromBuildings(castle, castle.increasePercent + castle.decreasePercent);
                }
            }
        }
    }

    public void CheckFertilizer()
    {

        foreach (Building building in buildingManager.buildingList)
        {
            Commander_5_Fertilizer fert = building.GetComponent<Commander_5_Fertilizer>();
            if (fert != null)
            {
                if (fert.buildingState == BuildingState.Enable)
                {
                    // Added as stored, so the sign of currentDecreasePercent decides whether it
                    // speeds up or slows down.
                    AddProductionSpeedBonusFromBuildings(fert, fert.currentDecreasePercent);
                }
            }
        }
    }


    public void CheckRelics()
    {
        //使用拜米奇
        if (relicManager.CheckRelicActive(43))
        {
                // Relic 43 slows Light buildings by 30% and speeds up every other type by 30%.
                if (CheckBuildingType(BuildingType.Light))
                {
                    AddProductionSpeedBonusFromRelics(43, -0.3f);
                }
                else
                {
                    AddProductionSpeedBonusFromRelics(43, 0.3f);
                }
        }

        //城堡图标
        if (relicManager.CheckRelicActive(164))
        {
                AddProductionSpeedBonusFromRelics(164, 0.3f);
        }

        //库法的房产中介
        if (relicManager.CheckRelicActive(165))
        {
            // -1 on its own brings the total to -1 and so the speed to 0, unless other bonuses
            // offset it.
            AddProductionSpeedBonusFromRelics(165, -1f);
        }

        //献祭者的面具
        if (relicManager.CheckRelicActive(168))
        {
            // Relic 168 only counts while its ready flag is set.
            if(relicManager.relic_168_Ready==true)
            {
                AddProductionSpeedBonusFromRelics(168, 0.4f);
            }
        }
    }

    /// <summary>
    /// Looks in a 1x1 box 2 units to the side and returns the first enabled building found.
    /// Disabled buildings there are skipped, and null means none.
    /// </summary>
    public Building GetRightBuilding()
    {
        Vector3 centerpos = transform.position + new Vector3(2, 0, 0);
        Collider2D[] colliders = Physics2D.OverlapBoxAll(centerpos, new Vector2(1f, 1f), 0f);
        foreach (Collider2D collider in colliders)
        {
            Building building= collider.GetComponent<Building>();
            if (building != null)
            {
                if (building.buildingState == BuildingState.Enable)
                {
                    return building;
                }
            }
        }

        return null;

    }

    public Building GetLeftBuilding()
    {
        Vector3 centerpos = transform.position + new Vector3(-2, 0, 0);
        Collider2D[] colliders = Physics2D.OverlapBoxAll(centerpos, new Vector2(1f, 1f), 0f);
        foreach (Collider2D collider in colliders)
        {
            Building building = collider.GetComponent<Building>();
            if (building != null)
            {
                if (building.buildingState == BuildingState.Enable)
                {
                    return building;
                }
            }
        }

        return null;

    }

    /// <summary>
    /// Same probe 2 units below. Explode uses it.
    /// </summary>
    public Building GetDownBuilding()
    {
        Vector3 centerpos = transform.position + new Vector3(0, -2, 0);
        Collider2D[] colliders = Physics2D.OverlapBoxAll(centerpos, new Vector2(1f, 1f), 0f);
        foreach (Collider2D collider in colliders)
        {
            Building building = collider.GetComponent<Building>();
            if (building != null)
            {
                if (building.buildingState == BuildingState.Enable)
                {
                    return building;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Matches the row (lineY) across registered buildings, this one included. Every listed
    /// building and this one must have currentCell set.
    /// </summary>
    public List<Building> GetBuildingsInLine()
    {
        List<Building> result = new List<Building>();

        foreach (Building building in buildingManager.buildingList)
        {
            if (building.currentCell.lineY == currentCell.lineY)
            {
                result.Add(building);
            }
        }

        return result;
    }

    /// <summary>
    /// Same as GetBuildingsInLine but on the column (lineX), also including this building.
    /// </summary>
    public List<Building> GetBuildingsInColumn()
    {
        List<Building> result = new List<Building>();

        foreach (Building building in buildingManager.buildingList)
        {
            if (building.currentCell.lineX == currentCell.lineX)
            {
                result.Add(building);
            }
        }

        return result;
    }

    /// <summary>
    /// The conversions only go one way. Relic 163 lets Stone count as Rune, and relic 167 lets
    /// Light count as Stone and Rune, but a Rune building never counts as Stone.
    /// </summary>
    public bool CheckBuildingType(int Value)
    {
        //金钱型return true
        if (buildingType == Value)
        {
            return true;
        }

        //遗物的return true
        if (relicManager.CheckRelicActive(163))
        {
            if (buildingType == BuildingType.Stone && Value == BuildingType.Rune)
            {
                return true;
            }
        }
        if (relicManager.CheckRelicActive(167))
        {
            if (buildingType == BuildingType.Light)
            {
                if (Value == BuildingType.Stone || Value == BuildingType.Rune)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike the Calculate* methods, this includes disabled buildings. The local array leaves the
    /// adjacentColliders field untouched.
    /// </summary>
    public List<Building> GetAdjacentBuildings()
    {
        List<Building> result = new List<Building>();

        Collider2D[] adjacentColliders = Physics2D.OverlapBoxAll(transform.position, new Vector2(4f, 4f), 0f);

        foreach (Collider2D collider in adjacentColliders)
        {
            Building building = collider.GetComponent<Building>();
            if (building != null && building != this)
            {
                result.Add(building);
            }
        }

        return result;
    }

    /// <summary>
    /// Counts enabled neighbours in the 4x4 box, this building excluded, using the same relic-aware
    /// type matching.
    /// </summary>
    public int CalculateAdjacentBuildingsByType(int Value)
    {
        int result = 0;

        Collider2D[] adjacentColliders = Physics2D.OverlapBoxAll(transform.position, new Vector2(4f, 4f), 0f);

        foreach (Collider2D collider in adjacentColliders)
        {
            Building building = collider.GetComponent<Building>();
            if (building != null && building.buildingState==BuildingState.Enable && building != this)
            {
                if (building.CheckBuildingType(Value))
                {
                    result++;
                }
            }
        }

        return result;
    }

    public int CalculateSameLineBuildingsByType(int Value)
    {
        int result = 0;

        // A 40-wide, 1-tall box reaches 20 units to each side, covering this building's row.
        Collider2D[] lineColliders = Physics2D.OverlapBoxAll(transform.position, new Vector2(40f, 1f), 0f);

        foreach (Collider2D collider in lineColliders)
        {
            Building building = collider.GetComponent<Building>();
            if (building != null && building.buildingState == BuildingState.Enable && building != this)
            {
                if (building.CheckBuildingType(Value))
                {
                    result++;
                }
            }
        }

        return result;
    }

    public void SummonLuggage()
    {
        // Commander 20 ends the game at once, before any other check.
        if(commanderManager.currentCommander.id == 20)
        {
            // 路霸召唤好多行李，游戏失败
            GameManager.Instance.GameEndFail();
            return;
        }

        if (!canSummonLuggage)
        {
            return;
        }

        // Commander 14 allows luggage only from rows 0 and 1.
        if (commanderManager.currentCommander.id == 14 && currentCell.lineY >1)
        {
            return;
        }
        // Spawns the luggage unit with the same jitter as SpawnUnit and starts the luggage
        // manager.
        if (buildingManager.luggageManager.luggageLeft > 0)
        {
            // 根据单位预制体生成单位,生成的位置略微浮动
            Vector3 spawnPosition = transform.position + Vector3.right * UnityEngine.Random.Range(0.4f, 0.5f) + Vector3.up * UnityEngine.Random.Range(-0.3f, 0.3f);
            Unit unitInstance = Instantiate(buildingManager.luggage, spawnPosition, Quaternion.identity);
            UnitInitialize(unitInstance);

            buildingManager.luggageManager.LuggageBegin();
        }

    }

    /// <summary>
    /// Factory and unlisted types keep the prefab's fill colour.
    /// </summary>
    private void SetFillColor()
    {
        if (progressBarFill != null)
        {
            switch (buildingType)
            {
                case BuildingType.Light:
                    Color customColor;
                    ColorUtility.TryParseHtmlString("#FFF25E", out customColor);
                    progressBarFill.color = customColor;
                    break;
                case BuildingType.Stone:
                    ColorUtility.TryParseHtmlString("#5E9FFF", out customColor);
                    progressBarFill.color = customColor;
                    break;
                case BuildingType.Rune:
                    ColorUtility.TryParseHtmlString("#B97BFF", out customColor);
                    progressBarFill.color = customColor;
                    break;
                case BuildingType.Factory:
                    break;
                case BuildingType.Cloak:
                    ColorUtility.TryParseHtmlString("#83FF86", out customColor);
                    progressBarFill.color = customColor;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the first crypt whose collider is in the 4x4 box, which can be this building's own
    /// collider.
    /// </summary>
    private Unit CheckCrypt()
    {
        Vector3 centerpos = transform.position;
        Collider2D[] colliders = Physics2D.OverlapBoxAll(centerpos, new Vector2(4f, 4f), 0f);
        foreach (Collider2D collider in colliders)
        {
            Commander_4_Crypt crypt = collider.GetComponent<Commander_4_Crypt>();
            if (crypt!= null)
            {
                return crypt.skeletonArcher;
            }
        }

        return null;
    }

    private Unit CheckRaider()
    {
        Vector3 centerpos = transform.position;
        Collider2D[] colliders = Physics2D.OverlapBoxAll(centerpos, new Vector2(4f, 4f), 0f);
        foreach (Collider2D collider in colliders)
        {
            Commander_10_RaiderCamp raiderCamp = collider.GetComponent<Commander_10_RaiderCamp>();
            if (raiderCamp != null)
            {
                return raiderCamp.unitPrefab;
            }
        }

        return null;
    }

    /// <summary>
    /// The speed is reset to basic on every call, even when already running or when canSwitch is
    /// false. Leaving overdrive also removes the building from the manager's overdrive list.
    /// </summary>
    public void TurnToRunning()
    {
        if (race != 3)
        {
            return;
        }

        //速度回复
        realProduceSpeed = basicProduceSpeed;

        //变为过热、待机时
        if (isRunning == false)
        {
            if (canSwitch == true)
            {
                if (isOverdrive == true)
                {
                    buildingManager.RemoveOverdriveBuilding(this);
                    buildingManager.PlayRunningSound();
                }
                if (isShutdown == true)
                {
                    buildingManager.PlayRunningSound();
                }

                button_1_shutdown.gameObject.SetActive(true);
                button_1_run.gameObject.SetActive(false);
                button_2_overdrive.gameObject.SetActive(true);
                button_2_run.gameObject.SetActive(false);

                isRunning = true;
                isShutdown = false;
                isOverdrive = false;
                SetFillColor_Dwalf();
                currentCell.SetCellColor();
                buildingManager.AllRefresh();
            }
        }


    }

    public void TurnToShutDown()
    {
        if (race != 3)
        {
            return;
        }

        //室温超导时无法待机
        if (relicManager.CheckRelicActive(180))
        {
            return;
        }
        
        //设为每秒都不生产
        realProduceSpeed = 0;
        //反重力器加成
        if (relicManager.CheckRelicActive(145))
        {
             realProduceSpeed = basicProduceSpeed * 0.5f;
        }

        //变为启动、过热时
        if (isShutdown == false)
        {
            if (canSwitch == true)
            {
                if (isOverdrive == true)
                {
                    buildingManager.RemoveOverdriveBuilding(this);
                    
                }

                button_1_shutdown.gameObject.SetActive(false);
                button_1_run.gameObject.SetActive(true);
                button_2_overdrive.gameObject.SetActive(true);
                button_2_run.gameObject.SetActive(false);

                isRunning = false;
                isShutdown = true;
                isOverdrive = false;
                SetFillColor_Dwalf();
                currentCell.SetCellColor();
                buildingManager.PlayShutdownSound();
                buildingManager.AllRefresh();
            }
        }
    }

    /// <summary>
    /// The speed is only changed when switching happens. It is double speed plus 0.2x per
    /// BuildingName_161 anywhere, so two of them give 2.4x. Relic 135 overrides all of this with
    /// 1x.
    /// </summary>
    public void TurnToOverdrive()
    {
        if (race != 3)
        {
            return;
        }
        //变为启动、待机时
        if (isOverdrive == false)
        {
            if (canSwitch == true)
            {
                buildingManager.AddOverdriveBuilding(this);
                realProduceSpeed = basicProduceSpeed * 2;

                int chaosNumber = 0;
                foreach (Building building in buildingManager.buildingList)
                {
                    if (building.nameKey == "BuildingName_161")
                    {
                        chaosNumber++;
                    }
                }
                if (chaosNumber > 0)
                {
                    realProduceSpeed = basicProduceSpeed *(2+0.2f*chaosNumber);
                }

                //色拉油手套加成
                if (relicManager.CheckRelicActive(135))
                {
                    realProduceSpeed = basicProduceSpeed;
                }

                button_1_shutdown.gameObject.SetActive(true);
                button_1_run.gameObject.SetActive(false);
                button_2_overdrive.gameObject.SetActive(false);
                button_2_run.gameObject.SetActive(true);

                isRunning = false;
                isShutdown = false;
                isOverdrive = true;
                SetFillColor_Dwalf();
                currentCell.SetCellColor();
                buildingManager.PlayOverdriveSound();
                buildingManager.AllRefresh();
            }
        }
    }

    /// <summary>
    /// Race 3 only. Basic 12 with a total of -0.2 gives RoundToInt(9.6) = 10. Because the total is
    /// floored at -1, the cost does not go below 0 from the bonus alone.
    /// </summary>
    public void RefreshInputCost()
    {
        if (race != 3)
        {
            return;
        }

        //遗物、建筑增益刷新

        inputCostDecreaseFromBuildings.Clear();
        inputCostDecreaseFromRelics.Clear();

        CheckBuildings_InputCostBonus();
        CheckRelics_InputCostBonus();

        BuildingSpecialInputCostBonus();

        inputCostTotalBonus = GetTotalInputCostBonus();

        currentInputCost = Mathf.RoundToInt(basicInputCost * (1 + inputCostTotalBonus));

        if (currentInputCost < 0)
        {
            currentInputCost = 0;
        }

        if (produceSpeedText != null)
        {
            // Shown when either cost is nonzero. This method does not hide the label when both are
            // zero.
            if (basicInputCost != 0 || currentInputCost != 0)
            {
                inputCostBonusText.gameObject.SetActive(true);
                inputCostBonusText.text = currentInputCost.ToString()+GetInputCostIcon();
            }
        }

    }

    /// <summary>
    /// Types outside 1 to 5 return an empty string, so the label shows just the number.
    /// </summary>
    public string GetInputCostIcon()
    {
        string text = "";
        switch (inputCostType)
        {
            case 1:
                text = "<sprite=0>";
                break;
            case 2:
                text = "<sprite=7>";
                break;
            case 3:
                text = "<sprite=8>";
                break;
            case 4:
                text = "<sprite=10>";
                break;
            case 5:
                text = "<sprite=9>";
                break;
        }
        return text;
    }

    /// <summary>
    /// The column includes this building itself. Column sources count only in their given states,
    /// and BuildingName_77 counts anywhere on the board, but only while both it and this building
    /// are overdriven.
    /// </summary>
    public void CheckBuildings_InputCostBonus()
    {

        List<Building> buildingsInColumn = GetBuildingsInColumn();
        foreach (var building in buildingsInColumn)
        {
            if (building.nameKey == "BuildingName_74") //冰箱
            {
                if (building.isOverdrive || relicManager.CheckRelicActive(132) ) //过载才加成或者有遗物
                {
                    AddInputCostBonusFromBuildings(building, -0.1f);
                }
            }
            if (building.nameKey == "BuildingName_81")//华丽的床
            {
                if (building.isShutdown)
                {
                    AddInputCostBonusFromBuildings(building, -0.1f);
                }
            }
        }

        if (isOverdrive)
        {
            foreach (Building building in buildingManager.buildingList)
            {
                if (building.nameKey == "BuildingName_77")
                {
                    if (building.isOverdrive)
                    {
                        if (relicManager.CheckRelicActive(134))
                        {
                            AddInputCostBonusFromBuildings(building, -0.1f);
                        }
                        else
                        {
                            // -0.05 per overdriven BuildingName_77, or -0.1 with relic 134.
                            AddInputCostBonusFromBuildings(building, -0.05f);
                        }      
                    }
                }
            }
        }

    }

    public void CheckRelics_InputCostBonus()
    {
        // Relic 146 applies while the parts limit is below 500.
        if (relicManager.CheckRelicActive(146))
        {
            if (PartsManager.instance.currentPartsLimit < 500)
            {
                AddInputCostBonusFromRelics(146, -0.1f);
            }
        }

        if (relicManager.CheckRelicActive(147) && isOverdrive)//过载电机
        {
            // With a limit of 300, relic 147 applies below 60 parts and only while this building
            // is overdriven.
            if(PartsManager.instance.currentPartsAmount< PartsManager.instance.currentPartsLimit*0.2f)
            {
                AddInputCostBonusFromRelics(147, -0.2f);
            }
        }

        if (relicManager.CheckRelicActive(148))//停用扳手
        {
            // With a limit of 300, relic 148 applies above 240 parts.
            if (PartsManager.instance.currentPartsAmount > PartsManager.instance.currentPartsLimit * 0.8f)
            {
                AddInputCostBonusFromRelics(148, -0.1f);
            }
        }
    }

    /// <summary>
    /// Subtracts 2 per qualifying BuildingName_70 in this column, and the result is not clamped: a
    /// cost of 3 with two such buildings returns -1.
    /// </summary>
    public int CheckDormitory(int currentCost)
    {
        List<Building> buildingsInColumn = GetBuildingsInColumn();

        int bedroomNumber = 0;
        foreach (var building in buildingsInColumn)
        {
            if (building.nameKey == "BuildingName_70") //华丽的床
            {
                if (building.isShutdown||relicManager.CheckRelicActive(131)) //待机才回复或者泪水莲花
                {
                    bedroomNumber++;
                }
            }
        }

        if (bedroomNumber == 0)
        {
            return currentCost;
        }
        else
        {
            return currentCost - 2 * bedroomNumber;
        }
    }

    public void AddInputCostBonusFromBuildings(Building building, float bonus)
    {
        if (!inputCostDecreaseFromBuildings.ContainsKey(building))
        {
            inputCostDecreaseFromBuildings.Add(building, 0f);
        }

        inputCostDecreaseFromBuildings[building] += bonus;
    }

    public void AddInputCostBonusFromRelics(int relic, float bonus)
    {
        if (!inputCostDecreaseFromRelics.ContainsKey(relic))
        {
            inputCostDecreaseFromRelics.Add(relic, 0f);
        }

        inputCostDecreaseFromRelics[relic] += bonus;
    }

    protected virtual void BuildingSpecialInputCostBonus()
    {

    }

    

    /// <summary>
    /// Building and relic entries come first, then the commander 28 mode 2 change, then
    /// permenantCostBonus, and the total is floored at -1. For example, -0.3, -0.5 and a permanent
    /// -0.4 give -1.2, which becomes -1.
    /// </summary>
    public float GetTotalInputCostBonus()
    {
        float totalBonus = 0f;

        foreach (var bonus in inputCostDecreaseFromBuildings.Values)
        {
            totalBonus += bonus;
        }
        foreach (var bonus in inputCostDecreaseFromRelics.Values)
        {
            totalBonus += bonus;
        }

        //芯达的修改
        if (commanderManager.currentCommander.id == 28)
        {
            if (commanderManager.currentCommander.GetComponent<Commander_28>().mode == 2)
            {
                totalBonus -= commanderManager.currentCommander.GetComponent<Commander_28>().mode2_bonus;
            }
        }

        totalBonus += permenantCostBonus;

        if (totalBonus < -1)
        {
            totalBonus = -1;
        }

        return totalBonus;
    }

    /// <summary>
    /// Three colours: running, overdrive, and the shut-down fallback.
    /// </summary>
    private void SetFillColor_Dwalf()
    {
        if (progressBarFill_Dwalf != null)
        {
            // 创建一个Color对象并使用自定义颜色代码进行赋值
            Color customColor;
            if (isRunning == true)
            {
                ColorUtility.TryParseHtmlString("#17FF70", out customColor);
            }
            else if (isOverdrive == true)
            {
                ColorUtility.TryParseHtmlString("#00FFF3", out customColor);
            }
            else
            {
                ColorUtility.TryParseHtmlString("#FF153A", out customColor);
            }

            progressBarFill_Dwalf.color = customColor;

        }
    }

    /// <summary>
    /// Uses grid coordinates rather than physics. It returns the up to eight cells within one step
    /// in both axes, excluding this building's own cell; edge and corner cells have fewer.
    /// </summary>
    private List<Cell> GetAdjacentCells()
    {
        List<Cell> result = new List<Cell>();

        foreach (Cell cell in cellManager.cells)
        {
            int deltaX = Mathf.Abs(cell.lineX - currentCell.lineX);
            int deltaY = Mathf.Abs(cell.lineY - currentCell.lineY);

            if(deltaX!=0 || deltaY != 0)
            {
                if (deltaX <= 1 && deltaY <= 1)
                {
                    result.Add(cell);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Counts the neighbouring cells whose isOpen flag is false.
    /// </summary>
    public int CalculateAdjacentClosedCells()
    {
        int result = 0;
        //遍历所有Cell，如果坐标差小于等于1，就计入result
        foreach (Cell cell in GetAdjacentCells())
        {
            if (cell.isOpen ==false)
            {
                result++;
            }
        }
        Debug.Log("相邻关闭地块" + result);
        return result;
    }

    public void Explode()
    {
        // The last registered building never explodes.
        if(buildingManager.buildingList.Count == 1)
        {
            return;
        }

        Building building= GetDownBuilding();
        if (building != null)
        {
            // A BuildingName_190 directly below stops the explosion.
            if (building.nameKey == "BuildingName_190")
            {
                return;
            }
        }

        // Blocks luggage, refunds goldCost with floating text, plays the effect and sound, then
        // deals damage equal to current HP through the Unit component on this same object.
        canSummonLuggage = false;
        GoldManager.Instance.AddGold(goldCost);
        ProduceNumberController.instance.SpawnProduceGoldNumber(goldCost, this.transform.position); // 在目标建筑上生成飘字
        Instantiate(buildingManager.explodeEffect, this.transform.position, Quaternion.identity);
        AudioManager.Instance.PlaySFXWithDistanceWithoutLimit(buildingManager.explodeSound, this.transform.position,1f);
        this.GetComponent<Unit>().TakeDamage(GetComponent<Unit>().currentHP,true,true);
    }
}

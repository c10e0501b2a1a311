/*
 * Runs the four-card building shop. Start adjusts the refresh price, the price decay speed and the
 * free refreshes from mastery, commander and whim effects. It then builds the pool in a fixed
 * order: load prefabs by race, make hidden copies, swap in the commander's buildings, then do the
 * first RefreshShop. Each refresh draws four distinct buildings whose rare is at or below the
 * current level and gives them to card1..card4. BuyRefresh, Update and UpdateRefreshButton share
 * the pricing state: free refreshes are spent first, then each paid refresh resets the price to
 * basicRefreshCost, and the price drops every second until the next purchase.
 */
using DG.Tweening;
using TMPro;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class CardShopManager : MonoBehaviour
{
    public int basicRefreshCost = 90; // 基础刷新费用
    public int refreshCostReduceSpeed = 3;     // 每次降低的数值
    private float refreshCostReduceTimer = 0f;  // 计时器
    private float refreshCostReduceTime = 1f; // 减少的间隔时间
    public TextMeshProUGUI refreshTipText;
    /// <summary>
    /// Price of the next paid refresh. BuyRefresh resets it to basicRefreshCost once free refreshes
    /// are gone, and ReduceRefreshCost lowers it toward 0.
    /// </summary>
    public int currentRefreshCost;
    /// <summary>
    /// Refreshes that cost no gold. While this is above 0, the cost text shows the remaining count
    /// and the price does not decay.
    /// </summary>
    public int freeRefreshCount = 3;
    public static CardShopManager instance { get; private set; }

    /// <summary>
    /// Which colour change UpdateCostTextColor is waiting for. True means waiting to become
    /// affordable and false means waiting to become unaffordable, so the colour is only set when
    /// affordability changes.
    /// </summary>
    private bool waitingGold = true;

    public int cardCounts = 4;
    public Card card1;
    public Card card2;
    public Card card3;
    public Card card4;

    public GameObject mask;
    [HideInInspector] public Card currentlyHoveredCard;

    [HideInInspector] public string buildingPrefabFolder;
    [HideInInspector] public List<GameObject> buildingPrefabs;
    /// <summary>
    /// Hidden instantiated copies that the shop draws from, not the prefabs themselves, so their
    /// names carry the "(Clone)" suffix.
    /// </summary>
    public List<Building> buildingList;

    public TextMeshProUGUI costText;
    public GameObject refreshUI;

    public AudioClip refreshSound;

    public Building commander_9_treasure;
    public float commander_9_treasureChance_basic;
    public float commander_9_treasureChance_bonus;
    /// <summary>
    /// A chance in thousandths, compared with a 0..999 roll in RefreshShop. It starts at the basic
    /// value in Start and grows by the bonus after each miss.
    /// </summary>
    public float commander_9_treasureChance_current;
    public int commander_9_pirateCount;
    public RelicManager relicManager;
    /// <summary>
    /// Seconds counted toward the next once-per-second card discount from relic 156.
    /// </summary>
    private float timer_relic156;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        relicManager = RelicManager.instance;
        // 初始化时将卡牌数量设置为 4
        cardCounts = 4;

        // Mastery effect 3 lowers the base price. A result below 0 becomes 1, while an exact 0 is
        // kept; for example 90 minus 95 gives -5, which becomes 1.
        basicRefreshCost -= MasteryManager.instance.GetActiveBasicMasteryEffect(3);
        if (basicRefreshCost < 0)
        {
            basicRefreshCost = 1;
        }
        refreshCostReduceSpeed += MasteryManager.instance.GetActiveBasicMasteryEffect(4);
        freeRefreshCount += MasteryManager.instance.GetActiveBasicMasteryEffect(6);
        if (CommanderManager.instance.currentCommander.id == 3)
        {
            freeRefreshCount += 10;
        }
        // 检查是否有状态为 13 的赌约
        if (StageManager.instance.CheckWhimActive(13))
        {
            // Whim 13 sets the base price to 0 after the clamp above, so the 0 stays.
            basicRefreshCost = 0;
        }

        // 检查是否有状态为 23 的赌约
        if (StageManager.instance.CheckWhimActive(23))
        {
            freeRefreshCount += 30;
        }

        // The treasure chance restarts from its basic value every time the shop starts.
        commander_9_treasureChance_current = commander_9_treasureChance_basic;
        commander_9_pirateCount = 0;
        buildingPrefabFolder = "Prefabs/Building/HumanCommon";
        // The first refresh below is not bought and uses no free refresh, so the full free count
        // is shown before it.
        costText.text = "<sprite=0>"+ LanguageDynamic.CombineText("Main_Free") + "(" + freeRefreshCount.ToString() + ")";
        // Order matters: CreateBuildingList reads buildingPrefabs, ReplaceSpecialBuildings edits
        // the instantiated buildingList, and RefreshShop draws from the result.
        LoadBuildingPrefabs();  // 加载建筑物预制体
        CreateBuildingList();  // 创建建筑物列表
        ReplaceSpecialBuildings(CommanderManager.instance.currentCommander);  // 替换特殊建筑
        RefreshShop();
        refreshUI.SetActive(true);
        refreshCostReduceTimer = 0f;
        refreshTipText.text = LanguageDynamic.CombineText("Main_RefreshTip", refreshCostReduceSpeed.ToString());
    }

    private void Update()
    {
        // Runs every frame so the cost colour follows gold changes made elsewhere.
        UpdateCostTextColor();
        // 如果没有免费刷新次数，减少刷新费用
        if (freeRefreshCount <= 0)
        {
            // Price decay only runs once free refreshes are used up. With an interval of 1 second
            // and a speed of 3, a price of 90 reaches 0 after 30 seconds.
            refreshCostReduceTimer += Time.deltaTime;  // 增加计时器
            if (refreshCostReduceTimer >= refreshCostReduceTime)  // 计时器达到设定时间
            {
                ReduceRefreshCost();  // 减少费用
                refreshCostReduceTimer = 0f;  // 重置计时器
            }
        }

        // Relic 156 lowers every shop card's price by 5 gold once per second, never below 0, then
        // redraws the four cards.
        if (relicManager.CheckRelicActive(156))
        {
            timer_relic156 += Time.deltaTime;
            if (timer_relic156 >= 1f)
            {
                timer_relic156 = 0f;
                card1.goldCost -= 5;
                if(card1.goldCost < 0)
                {
                    card1.goldCost = 0;
                }
                card2.goldCost -= 5;
                if (card2.goldCost < 0)
                {
                    card2.goldCost = 0;
                }
                card3.goldCost -= 5;
                if (card3.goldCost < 0)
                {
                    card3.goldCost = 0;
                }
                card4.goldCost -= 5;
                if (card4.goldCost < 0)
                {
                    card4.goldCost = 0;
                }
                card1.UpdateCardUI();
                card2.UpdateCardUI();
                card3.UpdateCardUI();
                card4.UpdateCardUI();
            }
        }
    }

    public void RefreshShop()
    {
        // Four distinct buildings are drawn even when cardCounts is lower. ResetAllCards below
        // shrinks the unused cards to zero scale.
        List<Building> randomBuildings = SelectRandomBuildings(4);

        // Each card is re-enabled and marked as a shop card before RefreshCard reads its new
        // building.
        card1.gameObject.SetActive(true);
        card1.building = randomBuildings[0];
        card1.isShopCard = true;
        card1.RefreshCard();
        card2.gameObject.SetActive(true);
        card2.building = randomBuildings[1];
        card2.isShopCard = true;
        card2.RefreshCard();
        card3.gameObject.SetActive(true);
        card3.building = randomBuildings[2];
        card3.isShopCard = true;
        card3.RefreshCard();
        card4.gameObject.SetActive(true);
        card4.building = randomBuildings[3];
        card4.isShopCard = true;
        card4.RefreshCard();

        // Whim 35 overwrites every card with the first drawn building, so all four offer the same
        // one.
        if(WhimManager.instance.CheckWhimActive(35))
        {
            card1.building = randomBuildings[0];
            card1.RefreshCard();
            card2.building = randomBuildings[0];
            card2.RefreshCard();
            card3.building = randomBuildings[0];
            card3.RefreshCard();
            card4.building = randomBuildings[0];
            card4.RefreshCard();
        }

        if(CommanderManager.instance.currentCommander.id == 9)
        {
            // Range(0, 1000) yields 0..999, so a chance of 50 succeeds on 51 of 1000 rolls. A hit
            // puts the treasure on card1, after any whim 35 override.
            if(UnityEngine.Random.Range(0, 1000) <= commander_9_treasureChance_current)
            {
                card1.building = commander_9_treasure;
                card1.RefreshCard();
            }
            else
            {
                commander_9_treasureChance_current += commander_9_treasureChance_bonus;
            }
            // The trait text shows the chance divided by ten, so a chance of 50 appears as 5.
            CommanderManager.instance.traitText.text = LanguageDynamic.CombineText("TalentDesc_9") + "\n\n" + LanguageDynamic.CombineText("TalentDesc_9_0", commander_9_treasureChance_current * 0.1);
        }

        // Reapplies the cardCounts limit to the freshly filled cards before the mask is hidden.
        ResetAllCards();
        mask.gameObject.SetActive(false);
    }


    public void BuyRefresh()
    {
        // No refresh can happen while the hand is occupied.
        if(HandManager.instance.isOccupied())
        {
            return;
        }
        // 如果有免费刷新次数，优先处理免费刷新
        if (GoldManager.Instance.currentGold >= currentRefreshCost || currentRefreshCost <= 0 || freeRefreshCount > 0)
        {
            // Gold is subtracted even for a free or zero-price refresh, using currentRefreshCost
            // as it stands.
            GoldManager.Instance.SubGold(currentRefreshCost, true);  // 扣除金币或免费
            RefreshShop();  // 刷新商店内容

            // 减少免费刷新次数
            freeRefreshCount--;
            // This decrement also runs on every paid refresh: 0 becomes -1, is clamped back to 0,
            // and the price resets to basicRefreshCost. For example, buying with one free refresh
            // left leaves 0 free and a price of 90, which decays until the next purchase restores
            // it to 90.
            if (freeRefreshCount <= 0)
            {
                freeRefreshCount = 0;  // 免费次数用完后，费用直接设置为 basicRefreshCost
                currentRefreshCost = basicRefreshCost;  // 恢复到基础刷新费用
            }

            UpdateRefreshButton();  // 更新UI
            AudioManager.Instance.PlayUISound(refreshSound);

            // Whim 31 kills one random enemy on every refresh that is bought.
            if(WhimManager.instance.CheckWhimActive(31))
            {
                UnitManager.instance.KillRandomEnemy(1);
            }

            // Every building whose nameKey is BuildingName_121 has its Commander_9_CannonCamp
            // timer set to 0 on each refresh.
            foreach(Building building in BuildingManager.instance.buildingList)
            {
                if(building.nameKey == "BuildingName_121")
                {
                    Debug.Log("找到");
                    building.GetComponent<Commander_9_CannonCamp>().timer = 0f;
                }
            }
        }
    }

    public void ReduceRefreshCost()
    {
        // Only a positive price is lowered, and an overshoot clamps to 0: a price of 2 with a
        // speed of 3 becomes 0. The button text is updated either way.
        if(currentRefreshCost > 0)
        {
            currentRefreshCost -= refreshCostReduceSpeed;
            if(currentRefreshCost < 0)
            {
                currentRefreshCost = 0;
            }
        }
        UpdateRefreshButton();
    }

    public void UpdateRefreshButton()
    {
        if (freeRefreshCount <= 0)
        {
            // 免费刷新次数已经用完，显示当前刷新费用
            if (currentRefreshCost != 0)
            {
                costText.text = "<sprite=0> " + currentRefreshCost.ToString();
            }
            else
            {
                costText.text = "<sprite=0>" + LanguageDynamic.CombineText("Main_Free");
            }
        }
        else
        {
            // 如果还有免费次数，显示免费并且剩余免费次数
            costText.text = "<sprite=0>" + LanguageDynamic.CombineText("Main_Free") + "(" + freeRefreshCount.ToString() + ")";
        }

        // 调用 UpdateCostTextColor 更新颜色
        UpdateCostTextColor();
    }


    /// <summary>
    /// Draws uniformly from the whole pool and rejects repeats and buildings whose rare is above
    /// the current level. The loop only ends once count distinct eligible buildings have been
    /// found, so buildingList must hold at least that many.
    /// </summary>
    private List<Building> SelectRandomBuildings(int count)
    {
        List<Building> selectedBuildings = new List<Building>();

        while (selectedBuildings.Count < count)
        {
            Building selectedBuilding = buildingList[UnityEngine.Random.Range(0, buildingList.Count)];
            if (!selectedBuildings.Contains(selectedBuilding) && selectedBuilding.rare <= LevelManager.instance.currentLevel)
            {
                selectedBuildings.Add(selectedBuilding);
            }
        }

        return selectedBuildings;
    }

    private void LoadBuildingPrefabs()
    {
        // Races other than 1, 2 and 3 keep the folder that Start set.
        if (CommanderManager.instance.currentCommander.race == 1)
        {
            buildingPrefabFolder = "Prefabs/Building/HumanCommon";
        }

        if (CommanderManager.instance.currentCommander.race == 2)
        {
            buildingPrefabFolder = "Prefabs/Building/DemonCommon";
        }

        if (CommanderManager.instance.currentCommander.race == 3)
        {
            buildingPrefabFolder = "Prefabs/Building/GoblinCommon";
        }
        // 加载所有建筑物预制体，添加到 buildingPrefabs 列表中
        GameObject[] loadedPrefabs = Resources.LoadAll<GameObject>(buildingPrefabFolder);
        // Appends rather than replaces, so buildingPrefabs keeps anything already assigned to it.
        buildingPrefabs.AddRange(loadedPrefabs);

        // Whim 19 adds the first mine's common buildings for the commander's race; other races add
        // nothing.
        if (WhimManager.instance.CheckWhimActive(19))
        {
            List<Building> buildings = new List<Building>();
            if(CommanderManager.instance.currentCommander.race == 1)
            {
                buildings = GameManager.Instance.mineList[0].commonBuildings_Human;
            }
            if (CommanderManager.instance.currentCommander.race == 2)
            {
                buildings = GameManager.Instance.mineList[0].commonBuildings_Demon;
            }
            if (CommanderManager.instance.currentCommander.race == 3)
            {
                buildings = GameManager.Instance.mineList[0].commonBuildings_Dwalf;
            }
            foreach(Building building in buildings)
            {
                buildingPrefabs.Add(building.gameObject);
            }
        }
    }

    /// <summary>
    /// Makes one inactive instance for each prefab that has a Building component and skips the
    /// rest. The pool holds these instances, so later changes to them do not touch the prefabs.
    /// </summary>
    private void CreateBuildingList()
    {
        foreach (GameObject prefab in buildingPrefabs)
        {
            // 确保每个预制体都有 Building 组件
            if (prefab.GetComponent<Building>() != null)
            {
                // 实例化并隐藏建筑物
                GameObject buildingObject = Instantiate(prefab);
                buildingObject.SetActive(false);

                // 获取 Building 组件并添加到列表
                Building building = buildingObject.GetComponent<Building>();
                buildingList.Add(building);
            }
        }
    }

    /// <summary>
    /// Handles up to five special buildings per commander. Each one is instantiated hidden, then
    /// either takes the place of the pool entry matching its replaced building, with the old
    /// instance destroyed, or is appended when no replaced building is set. A slot is only used if
    /// its special building is set, and its replaced building is read from the same slot number.
    /// </summary>
    public void ReplaceSpecialBuildings(Commander commander)
    {
        // 将所有建筑替换值创建好存放
        List<Building> specialBuildings = new List<Building>() { null, null, null, null, null };
        List<Building> replacedBuildings = new List<Building>() { null, null, null, null, null };

        // 检查并赋值每个建筑物
        if (commander.specialBuilding_1 != null)
        {
            specialBuildings[0] = commander.specialBuilding_1;
            replacedBuildings[0] = commander.replacedBuilding_1;
        }
        if (commander.specialBuilding_2 != null)
        {
            specialBuildings[1] = commander.specialBuilding_2;
            replacedBuildings[1] = commander.replacedBuilding_2;
        }
        if (commander.specialBuilding_3 != null)
        {
            specialBuildings[2] = commander.specialBuilding_3;
            replacedBuildings[2] = commander.replacedBuilding_3;
        }
        if (commander.specialBuilding_4 != null)
        {
            specialBuildings[3] = commander.specialBuilding_4;
            replacedBuildings[3] = commander.replacedBuilding_4;
        }
        if (commander.specialBuilding_5 != null)
        {
            specialBuildings[4] = commander.specialBuilding_5;
            replacedBuildings[4] = commander.replacedBuilding_5;
        }

        for (int i = 0; i < specialBuildings.Count; i++)
        {
            if (specialBuildings[i] != null)
            {
                // 直接替换或新增
                GameObject specialBuildingObj = Instantiate(specialBuildings[i].gameObject);
                specialBuildingObj.SetActive(false);
                Building specialBuilding = specialBuildingObj.GetComponent<Building>();

                // 在商店池里找对应的建筑预制体进行替换
                if (replacedBuildings[i] != null)
                {
                    // Pool entries are clones, so "(Clone)" is stripped before comparing with the
                    // prefab name. Find returns only the first match.
                    var replacedBuilding = buildingList.Find(b =>
                        b.gameObject.name.Replace("(Clone)", "") == replacedBuildings[i].gameObject.name);

                    if (replacedBuilding != null)
                    {
                        int index = buildingList.IndexOf(replacedBuilding);
                        // Writing to the same index keeps the pool order.
                        buildingList[index] = specialBuilding;

                        // 销毁原始建筑预制体
                        Destroy(replacedBuilding.gameObject);
                    }
                }
                else
                {
                    buildingList.Add(specialBuilding); // 没有替换目标时直接添加到商店池中
                }
            }
        }
    }

    /// <summary>
    /// The two branches test opposite conditions, so each frame makes at most one colour change.
    /// The text turns yellow when gold covers the price, the price is 0 or below, or a free refresh
    /// remains, and red otherwise.
    /// </summary>
    private void UpdateCostTextColor()
    {
        // 检查是否可以购买
        if (waitingGold == true)
        {
            // 判断是否可以购买
            if (GoldManager.Instance.currentGold >= currentRefreshCost || (currentRefreshCost <= 0) || freeRefreshCount > 0)
            {
                // 如果现在已经可以购买，则设置颜色为可购买颜色并停止检测
                waitingGold = false;
                Color affordableColor;
                ColorUtility.TryParseHtmlString("#FFFA5E", out affordableColor);
                costText.color = affordableColor;
            }
        }
        // 如果当前购买费用大于玩家金钱数，且 waitingGold 为 false
        else if (GoldManager.Instance.currentGold < currentRefreshCost && (currentRefreshCost > 0) && freeRefreshCount <= 0)
        {
            waitingGold = true;  // 重新启动检测
            Color unaffordableColor;
            ColorUtility.TryParseHtmlString("#FF3D5D", out unaffordableColor);
            costText.color = unaffordableColor;
        }
    }

    /// <summary>
    /// Cards at positions above cardCounts are scaled to zero after ResetCard. With cardCounts 2,
    /// card4 and card3 are zeroed, while card1 and card2 only get ResetCard.
    /// </summary>
    public void ResetAllCards()
    {
        card1.ResetCard();
        card2.ResetCard();
        card3.ResetCard();
        card4.ResetCard();

        // 根据当前卡片数量，控制卡片的显示
        if (cardCounts <= 3)
        {
            card4.gameObject.transform.localScale = Vector3.zero;
        }

        if (cardCounts <= 2)
        {
            card3.gameObject.transform.localScale = Vector3.zero;
        }

        if (cardCounts <= 1)
        {
            card2.gameObject.transform.localScale = Vector3.zero;
        }

        if (cardCounts <= 0)
        {
            card1.gameObject.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// percent is a fraction of each card's current price: a goldCost of 50 with 0.2 loses 10 and
    /// becomes 40. A percent above 1 would go negative and is clamped to 0.
    /// </summary>
    public void CurrendCardsCostOff(float percent)
    {
        card1.goldCost -= Mathf.RoundToInt(card1.goldCost * percent);
        if (card1.goldCost < 0)
        {
            card1.goldCost = 0;
        }
        card2.goldCost -= Mathf.RoundToInt(card2.goldCost * percent);
        if (card2.goldCost < 0)
        {
            card2.goldCost = 0;
        }
        card3.goldCost -= Mathf.RoundToInt(card3.goldCost * percent);
        if (card3.goldCost < 0)
        {
            card3.goldCost = 0;
        }
        card4.goldCost -= Mathf.RoundToInt(card4.goldCost * percent);
        if (card4.goldCost < 0)
        {
            card4.goldCost = 0;
        }
        card1.UpdateCardUI();
        card2.UpdateCardUI();
        card3.UpdateCardUI();
        card4.UpdateCardUI();
    }

    /// <summary>
    /// The count never drops below 0, and the visible card limit is then reapplied.
    /// </summary>
    public void RemoveCard()
    {
        if(cardCounts > 0)
        {
            cardCounts--;
        }

        // 重新调用 ResetAllCards 以更新所有卡片的显示状态
        ResetAllCards();
    }
}

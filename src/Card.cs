/*
 * Drives one building card in the UI: it works out the card's gold price from the building and any
 * active whims, relics and commanders, fills every text, badge and icon, and recolours the price
 * as gold rises or falls. Start records the resting scale, position and scene name, then calls
 * RefreshCard, which computes goldCost and hands off to UpdateCardUI. While in GameScene, Update
 * runs a two-state machine that compares goldCost with the player's gold every frame. Clicks pass
 * the building to HandManager for placement. Pointer enter and exit animate a hover lift, and
 * CardShopManager keeps track of which card is currently lifted.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Card : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool isRewardCard;
    public bool isRelicCard;
    public bool isDisplayCard;
    public bool isShopCard;
    public Building building;
    public Image image;
    public TextMeshProUGUI cardNameText;
    public TextMeshProUGUI cardDescriptionText;
    public TextMeshProUGUI cardCostText;
    public TextMeshProUGUI inputCostText;
    public GameObject inputCostGroup;
    public TextMeshProUGUI hpText;
    public TextMeshProUGUI typeText;
    public TextMeshProUGUI produceSpeedText;
    public TextMeshProUGUI produceTimeText;
    public TextMeshProUGUI dwalfInputCost;
    public TextMeshProUGUI specialText;
    public TextMeshProUGUI specialText2;
    public TextMeshProUGUI specialText3;
    public TextMeshProUGUI specialText4;
    public GameObject rare1;
    public GameObject rare2;
    public GameObject rare3;
    public GameObject rare4;
    public GameObject rare5;
    public GameObject goldenOutLine;
    public GameObject buildingType_1;
    public GameObject buildingType_2;
    public GameObject buildingType_3;
    public GameObject buildingType_4;
    public GameObject buildingType_5;
    public GameObject cardTipsUI;

    /// <summary>
    /// Set by RefreshCard and read by the state checks and Onclick; it should be refreshed whenever
    /// the modifiers it depends on change.
    /// </summary>
    [HideInInspector]
    public int goldCost;

    /// <summary>
    /// Begins as Ready, so the price is not recoloured until the first time the card becomes
    /// unaffordable.
    /// </summary>
    private CardState cardState = CardState.Ready;
    /// <summary>
    /// Read once in Start; all later scene checks compare against this stored value rather than
    /// querying the active scene again.
    /// </summary>
    private string currentSceneName = string.Empty; // 存储当前场景

    /// <summary>
    /// The scale and position come from Start, and the hover tweens and ResetCard always return the
    /// card to them.
    /// </summary>
    private Vector3 originalScale;
    private Vector3 originalPosition;
    private int originalSiblingIndex; // 添加一个变量来保存卡牌的原始层级

    private void Start()
    {
        originalScale = transform.localScale; // 记录初始大小
        originalPosition = transform.localPosition; // 记录初始位置
        currentSceneName = SceneManager.GetActiveScene().name; // 获取当前场景名
        RefreshCard();

        cardTipsUI.SetActive(false);
    }

    public void Update()
    {
        // Display, relic and reward cards never track gold, so their price colour is never
        // updated.
        if (isDisplayCard || isRelicCard || isRewardCard)
        {
            return;
        }
        switch (cardState)
        {
            case CardState.WaitingGold:
                WaitingGoldUpdate();
                break;
            case CardState.Ready:
                ReadyUpdate();
                break;
        }
    }

    public void RefreshCard()
    {
        // Each modifier below starts again from building.goldCost rather than the running value,
        // so the last active one wins. If whims 22 and 35 and relic 171 are all active, a base of
        // 100 ends up as 150.
        goldCost = building.goldCost;

        if (isRewardCard)
        {
            goldCost = 0;
        }

        if (isShopCard)
        {
            if (WhimManager.instance.CheckWhimActive(22))
            {
                // The integer Range excludes its upper bound, so the factor is 0 to 299 percent
                // and is rolled again on every refresh. For example, a base of 80 with a roll of
                // 150 gives 120.
                int discountPercent = UnityEngine.Random.Range(0, 300); // 获取0到300之间的随机数
                goldCost = (building.goldCost * discountPercent) / 100; // 计算新的金钱花费
            }

            if (WhimManager.instance.CheckWhimActive(35))
            {
                goldCost = building.goldCost / 2;
            }

            if (RelicManager.instance.CheckRelicActive(171))
            {
                goldCost = Mathf.RoundToInt(building.goldCost * 1.5f);
            }

        }

        // Applied after the shop modifiers. With a base of 100 and 3 pirates the price is 70; with
        // 12 pirates it would be -20, which is clamped to 0.
        if (building.nameKey == "BuildingName_119" && CardShopManager.instance != null)
        {
            int pirateCount = CardShopManager.instance.commander_9_pirateCount;
            goldCost -= pirateCount * 10;
            if (goldCost < 0) goldCost = 0;
        }

        UpdateCardUI();
    }

    public void UpdateCardUI()
    {
        // Sprite 是 building 子物体的名字
        Transform spriteTransform = building.transform.Find("Sprite");
        // Assumes the building has a child named "Sprite" carrying a SpriteRenderer.
        image.sprite = spriteTransform.GetComponent<SpriteRenderer>().sprite;
        cardNameText.text = LanguageDynamic.CombineText(building.nameKey);
        cardDescriptionText.text = LanguageDynamic.CombineText(building.cardDescKey);

        if (goldCost < 0)
        {
            goldCost = 0;
        }
        cardCostText.text = goldCost.ToString();
        Unit unit = building.GetComponent<Unit>();
        hpText.text = LanguageDynamic.CombineText("BuildingTips_HP") + unit.maxHP.ToString();
        if (building.race != (int)EntityParty.Enemy)
        {
            typeText.transform.parent.gameObject.SetActive(false);
        }
        // No case handles 4, so for type 4 or any other unlisted value typeText keeps whatever it
        // held before.
        switch (building.buildingType)
        {
            case 1:
                typeText.text = LanguageDynamic.CombineText("BuildingType") + LanguageDynamic.CombineText("BuildingType_1");
                break;
            case 2:
                typeText.text = LanguageDynamic.CombineText("BuildingType") + LanguageDynamic.CombineText("BuildingType_2");
                break;
            case 3:
                typeText.text = LanguageDynamic.CombineText("BuildingType") + LanguageDynamic.CombineText("BuildingType_3");
                break;
            case 5:
                typeText.text = LanguageDynamic.CombineText("BuildingType") + LanguageDynamic.CombineText("BuildingType_5");
                break;
        }
        // A zero speed hides both the time and the speed rows. Otherwise only the time row's
        // parent is switched on here, and the speed row is left in its current state.
        if (building.basicProduceSpeed == 0)
        {
            produceTimeText.transform.parent.gameObject.SetActive(false);
            produceSpeedText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            produceTimeText.transform.parent.gameObject.SetActive(true);
        }
        // With basicProduceSpeed 0 this is float division by zero and gives infinity, not an
        // exception; the text below ignores produceTimeString in that case. Speed 40 gives 2.5,
        // shown as "2.5"; speed 50 gives exactly 2, shown as "2".
        float produceTime = 100 / building.basicProduceSpeed;
        string produceTimeString;
        if (produceTime == (int)produceTime)
        {
            int wholeSeconds = (int)produceTime;
            produceTimeString = wholeSeconds.ToString();
        }
        else
        {
            // F1 rounds to one decimal place, so a speed of 30 gives 3.333… and is shown as "3.3".
            produceTimeString = produceTime.ToString("F1");
        }
        // Hero buildings label this row as craft time, and all other races as produce time. A
        // speed of zero shows the bare label with no number.
        if (building.race != (int)EntityParty.Hero)
        {
            produceTimeText.text = building.basicProduceSpeed == 0 ? LanguageDynamic.CombineText("BuildingTips_ProduceTime") : LanguageDynamic.CombineText("BuildingTips_ProduceTime") + produceTimeString + "s";
        }
        if (building.race == (int)EntityParty.Hero)
        {
            produceTimeText.text = building.basicProduceSpeed == 0 ? LanguageDynamic.CombineText("BuildingTips_CraftTime") : LanguageDynamic.CombineText("BuildingTips_CraftTime") + produceTimeString + "s";
        }
        produceSpeedText.text = LanguageDynamic.CombineText("BuildingTips_ProduceSpeed") + building.basicProduceSpeed.ToString();

        // dwalfInputCost
        if (building.race == (int)EntityParty.Hero && building.basicInputCost != 0)
        {
            string text = building.GetInputCostIcon(); // 这个函数返回路径文本
            dwalfInputCost.text = LanguageDynamic.CombineText("BuildingTips_CraftInput") + building.basicInputCost.ToString() + text;
            dwalfInputCost.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            dwalfInputCost.transform.parent.gameObject.SetActive(false);
        }

        // This writes the key onto the building object itself, so the fourth special line below
        // displays it. Input types outside 2 to 5 leave the previously stored key as it is.
        if (building.race == (int)EntityParty.Hero && building.basicInputCost != 0)
        {
            switch (building.inputCostType)
            {
                case 2:
                    building.specialTipsKey4 = "BuildingTips_parts";
                    break;
                case 3:
                    building.specialTipsKey4 = "BuildingTips_partsLimit";
                    break;
                case 4:
                    building.specialTipsKey4 = "BuildingTips_buildingHP";
                    break;
                case 5:
                    building.specialTipsKey4 = "BuildingTips_cell";
                    break;
            }
        }

        // Each special-tip row is shown only when its key holds visible text, so empty, null and
        // whitespace-only keys all hide the row.
        if (string.IsNullOrWhiteSpace(building.specialTipsKey))
        {
            specialText.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            specialText.transform.parent.gameObject.SetActive(true);
            specialText.text = LanguageDynamic.CombineText(building.specialTipsKey);
        }

        if (string.IsNullOrWhiteSpace(building.specialTipsKey2))
        {
            specialText2.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            specialText2.transform.parent.gameObject.SetActive(true);
            specialText2.text = LanguageDynamic.CombineText(building.specialTipsKey2);
        }

        if (string.IsNullOrWhiteSpace(building.specialTipsKey3))
        {
            specialText3.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            specialText3.transform.parent.gameObject.SetActive(true);
            specialText3.text = LanguageDynamic.CombineText(building.specialTipsKey3);
        }

        if (string.IsNullOrWhiteSpace(building.specialTipsKey4))
        {
            specialText4.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            specialText4.transform.parent.gameObject.SetActive(true);
            specialText4.text = LanguageDynamic.CombineText(building.specialTipsKey4);
        }

        // Every rarity badge is cleared first so a refresh never leaves two showing. A rarity
        // outside 1 to 5 shows none.
        rare1.SetActive(false);
        rare2.SetActive(false);
        rare3.SetActive(false);
        rare4.SetActive(false);
        rare5.SetActive(false);
        switch (building.rare)
        {
            case 1:
                rare1.SetActive(true);
                break;
            case 2:
                rare2.SetActive(true);
                break;
            case 3:
                rare3.SetActive(true);
                break;
            case 4:
                rare4.SetActive(true);
                break;
            case 5:
                rare5.SetActive(true);
                break;
        }

        buildingType_1.SetActive(false);
        buildingType_2.SetActive(false);
        buildingType_3.SetActive(false);
        buildingType_4.SetActive(false);
        buildingType_5.SetActive(false);
        // Type 7 reuses the type-4 icon. Type 6 and other unlisted values show no icon.
        switch (building.buildingType)
        {
            case 1:
                buildingType_1.SetActive(true);
                break;
            case 2:
                buildingType_2.SetActive(true);
                break;
            case 3:
                buildingType_3.SetActive(true);
                break;
            case 4:
                buildingType_4.SetActive(true);
                break;
            case 5:
                buildingType_5.SetActive(true);
                break;
            case 7:
                buildingType_4.SetActive(true);
                break;
        }

        if (building.race == (int)EntityParty.Hero)
        {
            if (building.basicInputCost != 0)
            {
                inputCostGroup.SetActive(true);
                string text = building.GetInputCostIcon();
                inputCostText.text = building.basicInputCost.ToString() + text;
            }
            else
            {
                inputCostGroup.SetActive(false);
            }
        }
        else
        {
            inputCostGroup.SetActive(false);
        }
        // The order matters. Commander3 always clears the golden outline before it may set it, and
        // Commander9 runs afterwards so its outline for BuildingName_122 cannot be cleared.
        Commander3();
        Commander9();
    }

    private void WaitingGoldUpdate()
    {
        if (currentSceneName != "GameScene") return;
        if (isDisplayCard)
        {
            return;
        }
        // 检查是否满足转换为Ready的条件
        if (goldCost <= GoldManager.Instance.currentGold)
        {
            TransitionToReady();
        }
    }

    private void ReadyUpdate()
    {
        if (currentSceneName != "GameScene") return;
        // 检查是否需要转换为等待金钱状态

        if (goldCost > GoldManager.Instance.currentGold)
        {
            TransitionToWaitingGold();
        }
    }

    // 转换到等待金钱状态
    private void TransitionToWaitingGold()
    {
        if (currentSceneName != "GameScene") return;
        // 转换状态
        cardState = CardState.WaitingGold;
        Color costColor;
        // TryParseHtmlString's return value is ignored; the fixed hex literal sets the tint used
        // while the card is unaffordable.
        ColorUtility.TryParseHtmlString("#FF3D5D", out costColor); // 赋值给cardBtn.color
        cardCostText.color = costColor;
    }

    // 转换到Ready状态
    private void TransitionToReady()
    {
        if (currentSceneName != "GameScene") return;
        // 转换状态
        cardState = CardState.Ready;
        Color costColor;
        // Restores the tint for an affordable price.
        ColorUtility.TryParseHtmlString("#FFFA5E", out costColor); // 赋值给cardBtn.color
        cardCostText.color = costColor;
    }

    public void Onclick()
    {
        if (currentSceneName != "GameScene") return;
        if (isRelicCard) return;
        if (isDisplayCard) return;

        // Normally an unaffordable card cannot be taken. When the current commander's id is 24, it
        // can still be taken as long as gold is above zero, for example a cost of 50 with 10 gold.
        if (goldCost > GoldManager.Instance.currentGold)
        {
            if (CommanderManager.instance.currentCommander.id == 24)
            {
                if (GoldManager.Instance.currentGold > 0)
                {
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
        // A hand that is already busy blocks a new pick-up.
        if (HandManager.instance.isOccupied()) return;


        if (!isRewardCard)
        {
            // Only the first card sets cardOnBuying; if another card is already recorded, that
            // record is kept and the building is still passed on.
            if (HandManager.instance.cardOnBuying == null)
            {
                HandManager.instance.cardOnBuying = this;
            }
            HandManager.instance.BuyBuildingOnCursor(building);
            TipsManager.instance.closeAllTips();
        }
        else
        {
            if (HandManager.instance.cardOnBuying == null)
            {
                HandManager.instance.cardOnBuying = this;
            }
            HandManager.instance.AddRewardBuildingOnCursor(building);
            TipsManager.instance.closeAllTips();
        }
    }
    /// <summary>
    /// 8.20.0新增的悬浮效果，丝滑
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (isRelicCard) return;

        if (currentSceneName == "GameScene")
        {
            // Hover is ignored during roughly the first tenth of the game timer.
            if (GameManager.Instance.gameTimer <= 0.1)
            {
                return;
            }
            // Only one card stays lifted at a time. The previously hovered card is snapped back
            // before this card becomes the tracked one.
            if (CardShopManager.instance.currentlyHoveredCard != null && CardShopManager.instance.currentlyHoveredCard != this)
            {
                CardShopManager.instance.currentlyHoveredCard.ResetCard();
            }
            CardShopManager.instance.currentlyHoveredCard = this;
        }
        // 保存卡牌原本的层级
        originalSiblingIndex = transform.GetSiblingIndex();
        // 将卡牌移到最上层
        transform.SetAsLastSibling();

        // 显示UI
        cardTipsUI.SetActive(true);

        // 如果是建筑商界面中，则放大，上浮
        if (currentSceneName == "ChooseCommander" || isRewardCard || isDisplayCard)
        {
            // SetUpdate(true) makes DOTween run these tweens on unscaled time, so the lift still
            // animates while the game's timeScale is zero. Menu, reward and display cards rise 30
            // units; in-game shop cards rise 80.
            transform.DOScale(originalScale * 1.5f, 0.2f).SetUpdate(true);
            transform.DOLocalMoveY(originalPosition.y + 30, 0.2f).SetUpdate(true);
        }
        // 如果是在游戏界面中，则放大，上浮
        else
        {
            transform.DOScale(originalScale * 1.5f, 0.2f).SetUpdate(true);
            transform.DOLocalMoveY(originalPosition.y + 80, 0.2f).SetUpdate(true);
        }

        cardTipsUI.SetActive(true);
        // 获取cardTipsUI的RectTransform组件
        if (currentSceneName == "ChooseCommander" || isRewardCard || isDisplayCard)
        {
            // In these contexts the tips panel is moved to a fixed x of -130, and its y is left
            // unchanged.
            RectTransform cardTipsUIRect = cardTipsUI.GetComponent<RectTransform>();
            // 设置新的X坐标为-130
            float newXa = -130f;
            cardTipsUIRect.anchoredPosition = new Vector2(newXa, cardTipsUIRect.anchoredPosition.y); // 保持Y坐标不变
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (isRelicCard) return;

        // Starts the tweens back to rest, but ResetCard below sets scale and position straight
        // away as well.
        transform.DOScale(originalScale, 0.2f).SetUpdate(true);
        transform.DOLocalMoveY(originalPosition.y, 0.2f).SetUpdate(true);

        cardTipsUI.SetActive(false);

        ResetCard();
    }

    public void ResetCard()
    {
        Vector3 zeroScaleVector = new(0, 0, 0);

        // A card whose scale is exactly zero is left as it is instead of being restored to its
        // recorded scale and position.
        if (gameObject.transform.localScale != zeroScaleVector)
        {
            transform.localScale = originalScale;
            transform.localPosition = originalPosition;
        }
        // Uses the index saved on the last pointer enter. It stays 0 if the card has never been
        // hovered.
        transform.SetSiblingIndex(originalSiblingIndex);
        cardTipsUI.gameObject.SetActive(false);
        if (currentSceneName != "GameScene") return;
        TipsManager.instance.closeAllTips();
    }

    private void Commander9()
    {
        // Switches the golden outline on for this building whatever Commander3 decided.
        if (building.nameKey == "BuildingName_122")
        {
            goldenOutLine.SetActive(true);
        }
    }

    private void Commander3()
    {
        // Cleared first so a refresh that fails any check below leaves no stale outline.
        goldenOutLine.SetActive(false);

        if (currentSceneName != "GameScene") return;

        if (CommanderManager.instance == null || CommanderManager.instance.currentCommander == null) return;

        if (CommanderManager.instance.currentCommander.id != 3) return;

        // Only shop, reward or relic cards are eligible. For example, with commander 3 in
        // GameScene, a shop card gets the outline only when no building on the map shares its
        // nameKey.
        if (!isShopCard && !isRewardCard && !isRelicCard) return;

        // Linear scan over every placed building; the first name match returns early and leaves
        // the outline off.
        foreach (Building buildingOnMap in BuildingManager.instance.buildingList)
        {
            if (building.nameKey == buildingOnMap.nameKey)
            {
                return;
            }
        }

        goldenOutLine.SetActive(true);
    }
}

/*
 * Shows one unit as a card and, on hover, a tip panel with its stats read from the unit and
 * localized through LanguageDynamic. Start caches the card's scale, position and scene name, fills
 * the card and hides the tip. Pointer enter refreshes the text, shows the tip and enlarges the
 * card above its siblings; pointer exit or ResetCard restores the cached transform and sibling
 * order. Resetting another hovered card, closing tips and handling clicks happen only in
 * GameScene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class UnitCard : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Unit unit;
    public TextMeshProUGUI cardName;
    public Image image;

    [Header("Tips信息")]
    public TextMeshProUGUI unitName;
    public TextMeshProUGUI HP;
    public TextMeshProUGUI Armor;
    public TextMeshProUGUI ATK;
    public TextMeshProUGUI ATKSpeed;
    public TextMeshProUGUI ATKRange;
    public TextMeshProUGUI MoveSpeed;
    public TextMeshProUGUI UnitSpecial;
    public GameObject antiArmor;
    public GameObject fly;
    public GameObject stealHealth;
    public GameObject stealHealthTip;
    public GameObject cardTipsUI;


    private string currentSceneName = string.Empty;
    private Vector3 originalScale;
    private Vector3 originalPosition;
    private int originalSiblingIndex;

    void Start()
    {
        // Cached once before any tween runs, so every reset returns to the layout position and not
        // to a value from mid-animation.
        originalScale = transform.localScale;
        originalPosition = transform.localPosition;

        currentSceneName = SceneManager.GetActiveScene().name;

        UpdateCardUI();

        cardTipsUI.SetActive(false);

        // Forces the tip's layout to rebuild right away instead of waiting for the next layout
        // pass.
        LayoutRebuilder.ForceRebuildLayoutImmediate(cardTipsUI.GetComponent<RectTransform>());
    }

    public void Update()
    {

    }

    public void UpdateCardUI()
    {
        if (unit == null)
        {
            return;
        }

        //更新图片大小

        Transform spriteChild = unit.transform.Find("Sprite");
        // The picture comes from the SpriteRenderer on the unit's child named Sprite; without that
        // child or its sprite, the card keeps its current image.
        if (image != null && unit.transform != null)
        {
            if (spriteChild != null)
            {
                SpriteRenderer spriteRenderer = spriteChild.GetComponent<SpriteRenderer>();
                // 确保Image组件不为空，且目标物体上存在SpriteRenderer组件
                if (spriteRenderer != null && spriteRenderer.sprite != null)
                {

                    // 2. 将SpriteRenderer的Sprite赋值给Image组件
                    image.sprite = spriteRenderer.sprite;
                    // 3. 将Image组件的尺寸设为Sprite的原始尺寸（可选）
                    image.SetNativeSize();
                }
            }
        }



        // 更新基础信息
        if (string.IsNullOrWhiteSpace(unit.nameKey))
        {
            // A blank nameKey falls back to the raw unitName, without the separator line that
            // localized names get.
            unitName.text = unit.unitName;

            cardName.text = unit.unitName;
        }
        else
        {
            unitName.text = LanguageDynamic.CombineText(unit.nameKey) + "\n————————";

            cardName.text = LanguageDynamic.CombineText(unit.nameKey);
        }

        HP.text = LanguageDynamic.CombineText("UnitTips_HP") + $"{unit.maxHP}";
        Armor.text = LanguageDynamic.CombineText("UnitTips_Armor") + $"{unit.armour}";
        ATK.text = LanguageDynamic.CombineText("UnitTips_ATK") + $"{unit.basicAtk}" + (unit.antiArmour ? LanguageDynamic.CombineText("UnitTips_AntiArmor") : "");


        // Attacks per second: a cooldown of 0.5 gives 2, shown as "2"; a cooldown of 0.3 gives
        // about 3.333, shown as "3.33".
        float atkSpeed = 1 / unit.attackCooldown;
        string atkSpeedDisplay;
        // 判断是否为整数：使用浮点数的整数部分和原始值比较
        if (atkSpeed == (int)atkSpeed)
        {
            atkSpeedDisplay = ((int)atkSpeed).ToString(); // 整数显示为"5"
        }
        else
        {
            // 为了稳健性，保留两位小数
            atkSpeedDisplay = atkSpeed.ToString("0.##"); // 最多两位小数，去除末尾零
        }
        ATKSpeed.text = LanguageDynamic.CombineText("UnitTips_AtkSpeed") + atkSpeedDisplay;

        ATKRange.text = LanguageDynamic.CombineText("UnitTips_AtkRange") + $"{unit.attackRange}" + (unit.melee ? LanguageDynamic.CombineText("UnitTips_Melee") : LanguageDynamic.CombineText("UnitTips_Ranged"));

        string moveSpeedDisplay;
        // Whole speeds print with no decimals; other speeds show one decimal, so 1.26 becomes
        // "1.3".
        if (unit.moveSpeed == (int)unit.moveSpeed)
        {
            moveSpeedDisplay = ((int)unit.moveSpeed).ToString(); // 整数显示为"3"
        }
        else
        {
            // 强制保留一位小数（2.5 → "2.5"）
            moveSpeedDisplay = unit.moveSpeed.ToString("F1"); // "F1"=保留1位小数，自动四舍五入

        }

        MoveSpeed.text = LanguageDynamic.CombineText("UnitTips_MoveSpeed") + moveSpeedDisplay + (unit.fly ? LanguageDynamic.CombineText("UnitTips_Fly") : "");

        if (string.IsNullOrWhiteSpace(unit.specialDescKey))
        {
            UnitSpecial.gameObject.SetActive(false);
        }
        else
        {
            UnitSpecial.gameObject.SetActive(true);
            UnitSpecial.text = "————————\n" + LanguageDynamic.CombineText(unit.specialDescKey);
        }




        // Only these two name keys show the steal-health tip; this check compares keys, not any
        // flag on the unit.
        if (unit.nameKey == "UnitName_55" || unit.nameKey == "UnitName_19")
        {
            stealHealthTip.gameObject.SetActive(true);
        }
        else
        {
            stealHealthTip.gameObject.SetActive(false);
        }

        if (unit.fly)
        {
            fly.gameObject.SetActive(true);

        }
        else
        {
            fly.gameObject.SetActive(false);

        }


        if (unit.antiArmour)
        {
            antiArmor.gameObject.SetActive(true);

        }
        else
        {
            antiArmor.gameObject.SetActive(false);

        }

        // Turning the found object off and on within one call leaves it active but runs its
        // disable and enable callbacks, which refreshes the UI components on it.
        RectTransform parentRect = unitName.gameObject.GetComponentInParent<RectTransform>();
        if (parentRect != null)
        {
            parentRect.gameObject.SetActive(false);
            parentRect.gameObject.SetActive(true);
        }
    }

    public void Onclick()
    {
        // Clicks outside GameScene are ignored before HandManager is reached.
        if(currentSceneName != "GameScene")
        {
            return;
        }

        HandManager.instance.isOccupied();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        UpdateCardUI();
        cardTipsUI.SetActive(true);

        // The tip and its parent are rebuilt at once, so the text just written is measured before
        // the frame is drawn.
        LayoutRebuilder.ForceRebuildLayoutImmediate(cardTipsUI.GetComponent<RectTransform>());

        if (cardTipsUI.transform.parent != null)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(cardTipsUI.transform.parent.GetComponent<RectTransform>());
        }

        if (currentSceneName == "GameScene")
        {
            // In GameScene, while the game timer is at most 0.1, the card is not enlarged and no
            // other card is reset.
            if(GameManager.Instance.gameTimer <= 0.1)
            {
                // Saved here too, as ResetCard restores it on exit.
                originalSiblingIndex = transform.GetSiblingIndex();
                return;
            }

            // 若当前卡片和要悬浮的卡片不一样，则重置前面的卡片
            if (CardShopManager.instance.currentlyHoveredCard != null && CardShopManager.instance.currentlyHoveredCard != this)
            {
                CardShopManager.instance.currentlyHoveredCard.ResetCard();
            }

        }

        originalSiblingIndex = transform.GetSiblingIndex();

        // Moved last among its siblings so the enlarged card is drawn above its neighbours.
        transform.SetAsLastSibling();

        // 使用DOTween实现放大和位置变化
        transform.DOScale(originalScale * 1.5f, 0.2f).SetUpdate(true); // 放大到原大小的1.5倍
        transform.DOLocalMoveY(originalPosition.y, 0.2f).SetUpdate(true);

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.DOScale(originalScale, 0.2f).SetUpdate(true); // 恢复原大小
        transform.DOLocalMoveY(originalPosition.y, 0.2f).SetUpdate(true); // 恢复原位置
        cardTipsUI.SetActive(false);

        // ResetCard snaps scale and position at once, and the tweens started above end on the same
        // values.
        ResetCard();
    }

    public void ResetCard()
    {
        transform.localScale = originalScale;
        transform.localPosition = originalPosition;

        // Restores the order saved on pointer enter; before any hover, this field is 0, its
        // default.
        transform.SetSiblingIndex(originalSiblingIndex);

        cardTipsUI.gameObject.SetActive(false);

        // Tips run by TipsManager are closed only in GameScene; in other scenes the method stops
        // after hiding this card's tip.
        if(currentSceneName != "GameScene")
        {
            return;
        }

        TipsManager.instance.closeAllTips();

    }
}

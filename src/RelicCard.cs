/*
 * Shows a relic's name, icon and description. On hover it enlarges the card, brings it to the top
 * of its parent and shows a tip panel; leaving snaps it back. Start records the scale and position
 * that every later restore returns to. In GameScene, hovering also resets the shop's hovered card,
 * and ResetCard closes all tips through TipsManager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class RelicCard : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Relic relic;
    public TMPro.TextMeshProUGUI cardName;
    public Image image;

    [Header("Tips信息")]
    public TextMeshProUGUI descText;
    public GameObject cardTipsUI;
    string currentSceneName = string.Empty;

    private Vector3 originalScale;
    private Vector3 originalPosition;
    private int originalSiblingIndex;

    void Start()
    {
        // Read before any tween so ResetCard has the resting state. A card resized before Start
        // would keep that size as its original.
        originalScale = transform.localScale;
        originalPosition = transform.localPosition;
        currentSceneName = SceneManager.GetActiveScene().name;
        UpdateCardUI();
        cardTipsUI.SetActive(false);
        LayoutRebuilder.ForceRebuildLayoutImmediate(cardTipsUI.GetComponent<RectTransform>());
    }

    public void Update()
    {

    }

    public void UpdateCardUI()
    {
        if(relic == null)
        {
            return;
        }
        cardName.text = LanguageDynamic.CombineText(relic.nameKey);
        image.sprite = relic.icon;

        string tipsString = LanguageDynamic.CombineText(relic.descKey);
        if (relic.rewardBuilding != null)
        {
            // A relic with a reward building gets an extra line with the building name and count.
            tipsString += "\n\n" + LanguageDynamic.CombineText("Main_ChooseRelic_RewardBuilding") + LanguageDynamic.CombineText(relic.rewardBuilding.nameKey)+ "×" + relic.rewardBuildingCount.ToString();
        }
        descText.text = tipsString;

        RectTransform rectTransform = descText.transform.parent.GetComponent<RectTransform>();
        if (rectTransform != null)
        {
            // Turning the panel off and on right after the text change makes it re-enable with the
            // new text in place.
            rectTransform.gameObject.SetActive(false);  // 禁用父对象
            rectTransform.gameObject.SetActive(true);   // 重新激活父对象
        }
    }


    public void Onclick()
    {
    }

    #region 鼠标事件

    public void OnPointerEnter(PointerEventData eventData)
    {
        UpdateCardUI();
        cardTipsUI.SetActive(true);
        // The tip and its parent are both rebuilt so their sizes fit the new text in the same
        // frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(cardTipsUI.GetComponent<RectTransform>());
        if(cardTipsUI.transform.parent != null)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(cardTipsUI.transform.parent.GetComponent<RectTransform>());
        }

        if(currentSceneName == "GameScene")
        {
            // During the first 0.1 seconds of game time, the card shows its tip but is not
            // enlarged.
            if(GameManager.Instance.gameTimer <= 0.1)
            {
                return;
            }
            // A different shop card that is still enlarged is reset first.
            if(CardShopManager.instance.currentlyHoveredCard != null)
            {
                if(CardShopManager.instance.currentlyHoveredCard != this)
                {
                    CardShopManager.instance.currentlyHoveredCard.ResetCard();
                }
            }
        }

        // 记录卡牌原始的 SiblingIndex
        originalSiblingIndex = transform.GetSiblingIndex();

        // 将卡牌移到 UI 的最上面
        transform.SetAsLastSibling();

        // 使用 DOTween 来放大卡牌
        transform.DOScale(originalScale * 1.5f, 0.2f).SetUpdate(true);  // 放大1.5倍
        // SetUpdate(true) makes both tweens ignore Time.timeScale, so hovering still animates
        // while the game is paused. The y position moves to its original value.
        transform.DOLocalMoveY(originalPosition.y, 0.2f).SetUpdate(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // 使用 DOTween 将卡牌恢复到原来的大小和位置
        transform.DOScale(originalScale, 0.2f).SetUpdate(true);
        transform.DOLocalMoveY(originalPosition.y, 0.2f).SetUpdate(true);

        cardTipsUI.SetActive(false);
        ResetCard();
    }

    public void ResetCard()
    {
        // 恢复原始状态
        transform.localScale = originalScale;
        transform.localPosition = originalPosition;
        // Puts the card back at the sibling index saved on hover.
        transform.SetSiblingIndex(originalSiblingIndex);

        cardTipsUI.gameObject.SetActive(false);

        if (currentSceneName != "GameScene")
        {
            return;
        }
        TipsManager.instance.closeAllTips();
    }

    #endregion
}

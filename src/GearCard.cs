/*
 * Shows one gear item as a selectable card. UpdateCardUI picks the icon by gear type from
 * GearUIManager and one rarity frame from the gear score, and marks the chosen, favourite and new
 * states. Outside GameScene, Onclick keeps a single chosen card through GearUIManager's
 * currentChosenGearCard. Hovering shows the gear tip and hides the new tag.
 */
using DG.Tweening;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GearCard : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Gear gear;
    public bool isChosen = false;
    public TextMeshProUGUI gearScoreText;
    public GameObject rare_1;
    public GameObject rare_2;
    public GameObject rare_3;
    public GameObject rare_4;
    public GameObject rare_5;
    public Image image;
    public GameObject outLine;

    [Header("装备状态标识")]
    public GameObject greenE;
    public GameObject yellowE;
    public GameObject newText;
    public GameObject favor;

    /// <summary>
    /// Captured in Start. In GameScene, selection is disabled and the new flag is kept.
    /// </summary>
    string currentSceneName = string.Empty;

    [Header("Tips信息")]
    private Vector3 originalScale;
    private Vector3 originalPosition;
    private int originalSiblingIndex;

    void Start()
    {
        currentSceneName = SceneManager.GetActiveScene().name;
        UpdateCardUI();
    }


    public void UpdateCardUI()
    {
        if(gear == null)
        {
            return;
        }
        // gearType 1, 2 or 3 selects the icon array, indexed by iconID. Any other type keeps the
        // current sprite.
        if(gear.gearType == 1)
        {
            image.sprite = GearUIManager.instance.gearIcon_1[gear.iconID];
        }
        if (gear.gearType == 2)
        {
            image.sprite = GearUIManager.instance.gearIcon_2[gear.iconID];
        }
        if (gear.gearType == 3)
        {
            image.sprite = GearUIManager.instance.gearIcon_3[gear.iconID];
        }
        gearScoreText.text = gear.gearScore.ToString();
        // All five frames are cleared first so exactly one is shown. Relic gear always gets
        // rare_5; otherwise a score of 29 gives rare_1, 30..49 rare_2, 50..99 rare_3, and 100 or
        // more rare_4.
        rare_1.SetActive(false);
        rare_2.SetActive(false);
        rare_3.SetActive(false);
        rare_4.SetActive(false);
        rare_5.SetActive(false);
        if (gear.isRelicGear)
        {
            rare_5.SetActive(true);
        }
        else
        {
            if (gear.gearScore < 30)
            {
                rare_1.SetActive(true);
            }
            if (30 <= gear.gearScore && gear.gearScore < 50)
            {
                rare_2.SetActive(true);
            }
            if (50 <= gear.gearScore && gear.gearScore < 100)
            {
                rare_3.SetActive(true);
            }
            if (100 <= gear.gearScore)
            {
                rare_4.SetActive(true);
            }
        }
        outLine.SetActive(false);
        if (isChosen)
        {
            outLine.SetActive(true);
        }

        // 检查是否最爱
        if(gear.isFavorite)
        {
            favor.SetActive(true);
        }
        else
        {
            favor.SetActive(false);
        }

        // 检查是否为新物品
        if (newText != null)
        {
            if(gear.isNew)
            {
                newText.SetActive(true);
            }
            else
            {
                newText.SetActive(false);
            }
        }
    }

    public void UpdateEquipStatus()
    {
        // Without gear or a chosen commander, both equip marks are hidden.
        if (gear == null || CommanderSelection.instance.currentChosenCommander == null)
        {
            greenE.SetActive(false);
            yellowE.SetActive(false);
            return;
        }

        int currentCommanderID = CommanderSelection.instance.currentChosenCommander.id;

        // 检查是否被当前指挥官佩戴
        bool isEquippedByCurrentCommander = gear.IsEquippedBy(currentCommanderID);

        // 检查是否被其他指挥官佩戴
        bool isEquippedByOtherCommander = gear.equippedByCommanderIDs.Any(id => id != currentCommanderID);

        // 更新状态显示
        greenE.SetActive(isEquippedByCurrentCommander);
        // Green and yellow can both show when the current commander and another commander wear the
        // same gear.
        yellowE.SetActive(isEquippedByOtherCommander);
    }


    public void Onclick()
    {
        if(currentSceneName == "GameScene")
        {
            return;
        }
        // The previous card is unchosen and redrawn before this one takes over, so only one
        // outline shows at a time.
        if(GearUIManager.instance.currentChosenGearCard != null)
        {
            GearUIManager.instance.currentChosenGearCard.isChosen = false;
            GearUIManager.instance.currentChosenGearCard.UpdateCardUI();
        }
        isChosen = true;
        GearUIManager.instance.ChooseGearCard(this);
        UpdateCardUI();
    }

    #region 鼠标事件

    public void OnPointerEnter(PointerEventData eventData)
    {
        GearUIManager.instance.ShowGearTip(gear);
        if (newText != null)
        {
            newText.SetActive(false);
        }
        // The new tag hides on every hover, but isNew is only cleared outside GameScene, so in
        // GameScene the tag reappears on the next UpdateCardUI.
        if(currentSceneName == "GameScene")
        {
            return;
        }
        gear.isNew = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        GearUIManager.instance.CloseGearTip();
    }

    #endregion
}

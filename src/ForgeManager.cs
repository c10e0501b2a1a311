/*
 * Runs the forge panel, where fragments are spent on a random gear piece. ClickForgeButton checks
 * and deducts fragments held by GearManager and generates gear at the drop level of the highest
 * completed stage. It then stores and saves the gear and shows it on the result card. The main
 * button toggles the panel, and opening it clears the previous result.
 */
using TMPro;
using UnityEngine;

public class ForgeManager : MonoBehaviour
{
    public TextMeshProUGUI fargmentCountText; // 碎片数量的文本
    public int forgeCost; // 锻造所需碎片
    public GearCard forgedGearCard; // 锻造的装备展示界面
    public GameObject forgePanel; // 锻造界面
    public AudioClip forgeSound; // 锻造的声音
    public GameObject effect;

    //---------------------创建实例---------------------
    [HideInInspector]
    public static ForgeManager instance { get; private set; }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    //--------------------------------------------------

    /// <summary>
    /// 点击锻造按钮——1.消耗碎片，生成装备
    /// </summary>
    public void ClickForgeButton()
    {
        // With too few fragments the click ends silently and nothing is shown.
        if(GearManager.instance.fragmentCount < forgeCost)
        {
            return;
        }

        GearManager.instance.fragmentCount -= forgeCost;
        // This refresh shows the new count before the gear exists; the storage refresh below picks
        // up the added gear.
        UpdateUI();
        // 生成装备
        int gearRank = StageManager.instance.maxCompleteStage.dropLevel;
        Gear newGear = GearManager.instance.GenerateRandomGear(gearRank, 0, true);

        GearManager.instance.AddNewGear(newGear);
        // Saves after both the fragment deduction and AddNewGear have been applied.
        SaveData.instance.SavePlayerData();

        forgedGearCard.gear = newGear;
        forgedGearCard.gameObject.SetActive(true);
        forgedGearCard.UpdateCardUI();
        GearUIManager.instance.RefreshStorageUI(true);

        // Turning the effect off then on restarts it even if it is still active from a previous
        // forge.
        effect.SetActive(false);
        effect.SetActive(true);
        // The sound is skipped when no AudioManager exists.
        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.PlayUISound(forgeSound);
        }
    }

    /// <summary>
    /// 主界面锻造按钮
    /// </summary>
    public void ClickMainForgeButton()
    {
        if (forgePanel.gameObject.activeSelf)
        {
            ClosePanel();
        }
        else
        {
            OpenPanel();
        }
    }

    /// <summary>
    /// 打开锻造界面
    /// </summary>
    public void OpenPanel()
    {
        forgePanel.gameObject.SetActive(true);
        // Opening hides the result card and effect left from an earlier forge.
        forgedGearCard.gameObject.SetActive(false);
        effect.SetActive(false);
        UpdateUI();
    }

    /// <summary>
    /// 关闭锻造界面
    /// </summary>
    public void ClosePanel()
    {
        forgePanel.gameObject.SetActive(false);
    }

    public void UpdateUI()
    {
        fargmentCountText.text = GearManager.instance.fragmentCount.ToString();
        GearUIManager.instance.RefreshStorageUI(true);
    }
}

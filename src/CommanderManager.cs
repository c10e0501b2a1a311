/*
 * Sets up the commander chosen by the "CommanderID" PlayerPrefs key and drives it every frame.
 * Start picks it from commanderList, fills the name, trait and skill UI, and calls CommanderStart.
 * Update calls CommanderUpdate, redraws the cooldown fill and charge count, fires the skill on E
 * and keeps the skill tip current. The skill needs a free hand and at least one charge. The
 * remaining members hold state and UI for particular commanders, such as the dog revive countdown,
 * the ash count and a queue of delayed relic rewards.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CommanderManager : MonoBehaviour
{
    public static int commanderID;

    public Commander currentCommander;

    public List<Commander> commanderList;
    public Image image;

    public TextMeshProUGUI nameText;

    public TextMeshProUGUI skillNameText;

    public TextMeshProUGUI traitText;

    public TextMeshProUGUI skillStorage;

    public Image skillIcon;

    public Image skillFill;

    public GameObject tipGroup;

    public GameObject skillMask;

    public TextMeshProUGUI skillDescText;


    public CellManager cellManager;
    #region 遠行獎勵遺物增加的專用變量

    [HideInInspector] public static CommanderManager instance { get; private set; }



    /// <summary>
    /// Number of relic rewards still to hand out; only DelayedRelicAddition decrements it.
    /// </summary>
    private int pendingRelicAdditions = 0;

    #endregion

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // GetInt returns 0 when the key has never been saved.
        commanderID = PlayerPrefs.GetInt("CommanderID");


        // The loop has no break, so the last commander with a matching id wins. With no match,
        // currentCommander keeps whatever value was assigned before.
        foreach (var commander in commanderList)
        {
            if (commander.id == commanderID)
            {
                currentCommander = commander;
            }

        }

        nameText.text = LanguageDynamic.CombineText(currentCommander.commanderNameKey);

        skillNameText.text = LanguageDynamic.CombineText(currentCommander.skillNameKey);

        traitText.text = LanguageDynamic.CombineText("ChooseCommander_Specific") + "\n\n" + LanguageDynamic.CombineText(currentCommander.talentDescKey);

        skillIcon.sprite = currentCommander.skillIcon.sprite;
        image.sprite = currentCommander.image.sprite;

        currentCommander.CommanderStart();
        UpdateSkillDescTipsText();

        skillStorage.text = currentCommander.skillcurrentCount.ToString();

        LevelManager.instance.UpdateLevelInfo();

        // Resets per-run commander state: pending relics, the dog's death flag with its timer
        // text, and ash.
        pendingRelicAdditions = 0;

        //关于亚莉莎与狗狗增加的内容
        isDogDead = false;
        timeText_12.gameObject.SetActive(false);

        //关于加霍
        ashCount = 0;
    }

    void Update()
    {
        currentCommander.CommanderUpdate();

        // The fill is (skillCoolDown - skillCurrentCoolDown) / skillCoolDown, so values 30 and 12
        // give 0.6. RecoverAllSkillCoolDown makes the two equal, which gives 0.
        skillFill.fillAmount = (currentCommander.skillCoolDown - currentCommander.skillCurrentCoolDown) / currentCommander.skillCoolDown;
        skillStorage.text = currentCommander.skillcurrentCount.ToString();

        // The mask is shown exactly when no charge is stored.
        if (currentCommander.skillcurrentCount <= 0)
        {
            skillMask.SetActive(true);
        }
        else
        {
            skillMask.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            if (GameManager.Instance.isGameEnd)
            {
                //结束不能放技能
                return;
            }
            if (WhimManager.instance.CheckWhimActive(41))
            {
                //惊蛰
                return;
            }
            if (currentCommander.id == 20 && currentCommander.GetComponent<Commander_20>().type > 6)
            {
                //技能释放完之后不能放技能
                return;
            }

            UseCommanderSkill();
        }

        // Rebuilds the text every frame while the tip is visible, so the cooldown figure updates
        // live.
        if (tipGroup.gameObject.activeSelf)
        {
            UpdateSkillDescTipsText();
        }


        if (isDogDead)
        {
            //亚莉莎狗狗死亡后恢复机制
            DogRevive();
        }
    }

    public void UseCommanderSkill()
    {
        //这个是放置指挥官技能之下防止摧毁建筑
        if (HandManager.instance.isOccupied())
        {
            return;
        }

        if (currentCommander.skillcurrentCount > 0)
        {
            Debug.Log("useSkill");
            currentCommander.CommanderSkill();
        }
    }

    public void CommanderSkillUsed()
    {
        foreach(Building building in BuildingManager.instance.buildingList)
        {
            if (building != null)
            {
                // Every existing building that carries a Commander_11_DesireThrone receives 200
                // soul before one skill charge is spent.
                Commander_11_DesireThrone throne = building.GetComponent<Commander_11_DesireThrone>();
                if (throne != null)
                {
                    throne.AddSoul(200, true);
                }
            }
        }

        currentCommander.skillcurrentCount--;
    }

    public void UpdateSkillDescTipsText()
    {
        currentCommander.UpdateSkillDescContent();
        // The cooldown shows round(skillCoolDown - skillCurrentCoolDown), floored at 0, over
        // round(skillCoolDown). For example, 30 and 12.4 display "18/30".
        skillDescText.text = "【" + LanguageDynamic.CombineText(currentCommander.skillNameKey) + "】\n" + LanguageDynamic.CombineText("Main_SkillTip_CD") + (Mathf.Max(0, Mathf.RoundToInt(currentCommander.skillCoolDown - currentCommander.skillCurrentCoolDown))
            + "/" + Mathf.RoundToInt(currentCommander.skillCoolDown))
            + "\n" + LanguageDynamic.CombineText("Main_SkillTip_Storage") + currentCommander.skillcurrentCount + "/" + currentCommander.skillMaxCount + "\n\n" + currentCommander.skillDescription_current + "\n\n" + LanguageDynamic.CombineText("Main_SkillTip_Key");
    }

    public void RecoverAllSkillCoolDown()
    {
        currentCommander.skillcurrentCount = currentCommander.skillMaxCount;
        currentCommander.skillCurrentCoolDown = currentCommander.skillCoolDown;
    }

    public Commander GetCommanderByID(int commanderID)//得到字典里索引指挥官
    {
        // Null entries in the list are skipped; when no commander has that id, this logs a warning
        // and returns null.
        Commander commanderToFind = commanderList.Find(c => c != null && c.id == commanderID);  // 确保 commanderList 里的对象不为空，且 ID 匹配

        if (commanderToFind == null)
        {
            Debug.LogWarning(string.Format("未找到ID为 {0} 的指挥官", commanderID));
        }

        return commanderToFind;

    }

    #region 遠行獎勵遺物增加的內容
    public void Commander3_UseSkill()
    {
        // Calls are batched: only the call that raises the count to 1 starts the coroutine, and
        // calls made while it runs just lengthen its loop.
        pendingRelicAdditions++;

        // 只有当这是第一个被堆积的任务时，才启动协程
        if (pendingRelicAdditions == 1)
        {
            StartCoroutine(DelayedRelicAddition());
        }
    }

    private System.Collections.IEnumerator DelayedRelicAddition()
    {
        while (pendingRelicAdditions > 0)
        {
            // The wait is in real time and ignores the time scale, so three quick calls add relics
            // at about 1.2, 2.4 and 3.6 s. The coroutine ends when the count reaches 0, and the
            // next call starts a new one.
            yield return new WaitForSecondsRealtime(1.2f);
            LevelManager.instance.AddNewRelic();
            pendingRelicAdditions--;
        }
    }
    #endregion

    #region 亚里莎与狗狗增加内容

    private float dogReviveTimer;
    public TextMeshProUGUI timeText_12;
    public bool isDogDead = false;


    public void DogDie()
    {
        isDogDead = true;
        // Revive countdown in seconds, ticked by DogRevive from Update while isDogDead is set.
        dogReviveTimer = 20f;
        timeText_12.gameObject.SetActive(true);
    }

    public void DogRevive()
    {
        // Shows the remaining seconds rounded to the nearest whole number, using the timer value
        // from before this frame's tick.
        timeText_12.text = LanguageDynamic.CombineText("Commander_12_Revive", Mathf.RoundToInt(dogReviveTimer).ToString());

        // Uses scaled delta time, so the countdown halts while the time scale is zero.
        dogReviveTimer -= Time.deltaTime;

        // Clearing isDogDead here stops Update from calling DogRevive, so exactly one dog spawns
        // per death.
        if (dogReviveTimer <= 0)
        {
            timeText_12.gameObject.SetActive(false);
            dogReviveTimer = 0;
            isDogDead = false;
            //复活犬卒
            UnitManager.instance.SpawnArmyUnit(UnitManager.instance.dog, PortalManager.instance.portalPosition.position);
        }
    }

    public int dogAdditionalAtk;

    public bool dogArea;
    public bool dogStealHealth;
    #endregion

    #region 加霍增加内容

    public int ashCount;
    public TextMeshProUGUI ashText;
    public void UpdateAshText()
    {
        // ashCount / 100 is integer division, so 250 ash passes 2 with the "Commander_18_Armor"
        // key; FloorToInt changes nothing.
        ashText.text = LanguageDynamic.CombineText("Commander_18_Ash") + ashCount + LanguageDynamic.CombineText("Commander_18_Armor", Mathf.FloorToInt(ashCount / 100));
    }
    #endregion

    #region 乌洛克增加的内容

    public GameObject luggage;

    public GameObject skill;

    #endregion

    #region 莱尔西亚增加内容

    public TextMeshProUGUI Commander_22_valuesText;

    #endregion

    #region 黑奇比亚增加内容

    public TextMeshProUGUI hackTime;

    #endregion

    #region 拉尔劣卡增加内容

    public commander_25_package package;

    #endregion

    #region 爆炸几率增加的内容

    public TextMeshProUGUI explodeRate;

    public void UpdateExplodeRateText()
    {
        explodeRate.text = LanguageDynamic.CombineText("Main_ExplodeRate", BuildingManager.instance.explodeRate.ToString());
    }

    #endregion

    #region 未晾出齿轮增加内容
    public TextMeshProUGUI rewardGearPartsText;
    #endregion

    #region 通过第7次远行后额外增加内容

    public GameObject skillEffect_6;
    public TextMeshProUGUI killText_6;
    public TextMeshProUGUI timeText_6;
    public int killCount_6 = 0;
    public int needKillCount_6 = 0;
    #endregion

}

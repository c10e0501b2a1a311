/*
 * Holds one commander's data and runs its skill: charges refill on a cooldown whose rate is a base
 * speed plus the sum of keyed and unkeyed bonuses, and gear sits in three slots. CommanderStart
 * resets this state, adds a difficulty bonus, runs the subclass start hook, rebuilds the skill
 * text and, only in GameScene, places starting buildings on the grid. CommanderUpdate is then
 * called each frame to refill charges and run the subclass update hook. Subclasses override the
 * protected virtual hooks for their own start, update, skill and text logic.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Commander : MonoBehaviour
{
    public int id;

    public int race;

    public string commanderNameKey; // 指挥官名称

    public bool isUnlock;
    [HideInInspector]
    public bool isHeat;

    public bool isNew;
    public int unlockNeedAchievementID;
    
    public Gear currentGear_1;
    public Gear currentGear_2;
    public Gear currentGear_3;

    public Image image;

    public Image skillIcon;
    public string skillNameKey;            //技能名称

    public string skillDescriptionKey_Basic;        // 技能固定描述
    public string skillDescriptionKey;       //技能描述Key
    public string skillDescription_current;      // 当前技能描述


    public int skillMaxCount = 1;           //马克贤能堆叠次数
    [HideInInspector]
    public int skillcurrentCount;          //马克贤能当前次数
    public float skillCoolDown = 10f;      //技能最大冷却

    // 新冷却系统
    [HideInInspector]
    public float skillCoolSpeed = 1f;
    /// <summary>
    /// Recomputed at the start of every CommanderUpdate from the two bonus collections, so a value
    /// set here directly lasts at most until the next frame.
    /// </summary>
    [HideInInspector]
    public float skillCoolSpeedBonus;       // 技能冷却额外奖励
    /// <summary>
    /// The unkeyed list can hold the same value several times, and each entry adds to the total;
    /// the keyed bonuses below hold one value per key.
    /// </summary>
    [HideInInspector]
    public List<float> staticCooldownBonuses = new List<float>();
    [HideInInspector]
    public Dictionary<string, float> dynamicCooldownBonuses = new Dictionary<string, float>();

    public float skillCurrentCoolDown;     //技能当前倒计时

    public List<Building> startBuildings = new List<Building>();

    public string talentDescKey = "特性描述";
    public string upgradeInfo_2 = "升级描述";
    public string upgradeInfo_3 = "升级描述";
    public string upgradeInfo_4 = "升级描述";
    public string upgradeInfo_5 = "升级描述";

    public Building specialBuilding_1;
    public Building specialBuilding_2;
    public Building specialBuilding_3;
    public Building specialBuilding_4;
    public Building specialBuilding_5;

    public Building replacedBuilding_1;
    public Building replacedBuilding_2;
    public Building replacedBuilding_3;
    public Building replacedBuilding_4;
    public Building replacedBuilding_5;



    public void CommanderStart()    //各个指挥官的初始化
    {
        // The first charge starts from a full cooldown, and the count is zeroed so the skill
        // begins with no stored uses.
        skillCurrentCoolDown = skillCoolDown;       //指挥官技能CD初始化
        skillcurrentCount = 0;                      //指挥官技能计数初始化
        skillCoolSpeed = 1f;

        // Bonuses are cleared before the difficulty bonus and the subclass hook run, so anything
        // those two add survives this reset.
        staticCooldownBonuses.Clear();
        dynamicCooldownBonuses.Clear();

        //难度加成：
        if(StageManager.instance.CheckWhimActive(5))
        {
            // Adds a flat 1 to the cooldown rate; with a base speed of 1, the cooldown then falls
            // twice as fast.
            staticCooldownBonuses.Add(1f);
        }



        CommanderSpecialStart();

        UpdateSkillDescContent();   //更新技能描述

        if (SceneManager.GetActiveScene().name != "GameScene")     //过关界面下不会生成独特建筑
        {
            return;
        }
 
        SetStartBuildings();
    }

    public void CommanderUpdate()   //征服战的角色UI在更新
    {
        skillCoolSpeedBonus = GetTotalCooldownBonus();      // 冷却速度增加相关

        if (skillcurrentCount < skillMaxCount)      //指挥官技能冷却
        {
            // The timer falls by base speed plus bonus per second: with skillCoolDown 10, speed 1
            // and bonus 1, it drops 2 per second and a charge arrives after 5 seconds.
            skillCurrentCoolDown -= Time.deltaTime * (skillCoolSpeed + skillCoolSpeedBonus);
            if (skillCurrentCoolDown <= 0)
            {
                // Any overshoot below zero is dropped because the timer is reset to the full
                // cooldown, and nothing refills once the count reaches skillMaxCount.
                skillcurrentCount++;

                CommanderManager.instance.skillStorage.text = skillcurrentCount.ToString();
                skillCurrentCoolDown = skillCoolDown;
                CommanderManager.instance.skillMask.SetActive(false);
            }

        }


        CommanderSpecialUpdate();

    }


    protected virtual void CommanderSpecialStart() //指挥官独特初始化
    {

    }

    protected virtual void CommanderSpecialUpdate()     //征服战才会跑
    {

    }


    #region 技能施放时


    public void CommanderSkill()    //单独脚本进行覆盖
    {
        CommanderSpecialSkill();
    }

    protected virtual void CommanderSpecialSkill()    // 单独脚本进行覆盖
    {

    }
    #endregion

    #region 技能描述更新时执行
    public void UpdateSkillDescContent()    //技能每一次选中的时候都会执行
    {
        // The text is reset to the fixed description each time, so the hook below starts from a
        // fresh string rather than adding onto the last result.
        skillDescription_current = LanguageDynamic.CombineText(skillDescriptionKey_Basic);

        CommanderSpecialSkillTextUpdate();
    }

    protected virtual void CommanderSpecialSkillTextUpdate()      //技能信息更新会执行的（部分描述技能会替换掉这一条）
    {

    }





    #endregion


    private void SetStartBuildings()
    {
        // Each slot needs a long enough list and a non-null entry. Indices 1 to 5 go to cells
        // (1,4), (1,3), (2,4), (2,3) and (3,3); index 0 is not placed here.
        if (startBuildings.Count >= 2 && startBuildings[1] != null)
        {
            Building building_1 = Instantiate(startBuildings[1]);
            building_1.isStartBuilding = true;
            building_1.TransitionToDisable();

            Cell cell_1 = CommanderManager.instance.cellManager.LocateCell(1, 4);
            if(cell_1 == null)
            {
                Debug.Log("nul!!!");
            }
            cell_1.AddCellBuilding(building_1);
            cell_1.SetCellColor();
        }

        if (startBuildings.Count >= 3 && startBuildings[2] != null)
        {
            Building building_2 = Instantiate(startBuildings[2]);
            building_2.isStartBuilding = true;
            building_2.TransitionToDisable();
            Cell cell_2 = CellManager.Instance.LocateCell(1, 3);
            cell_2.AddCellBuilding(building_2);
            cell_2.SetCellColor();
        }

        if (startBuildings.Count >= 4 && startBuildings[3] != null)
        {
            Building building_3 = Instantiate(startBuildings[3]);
            building_3.isStartBuilding = true;
            building_3.TransitionToDisable();
            Cell cell_3 = CellManager.Instance.LocateCell(2, 4);
            cell_3.AddCellBuilding(building_3);
            cell_3.SetCellColor();
        }

        if (startBuildings.Count >= 5 && startBuildings[4] != null)
        {
            Building building_4 = Instantiate(startBuildings[4]);
            building_4.isStartBuilding = true;
            building_4.TransitionToDisable();
            Cell cell_4 = CellManager.Instance.LocateCell(2, 3);
            cell_4.AddCellBuilding(building_4);
            cell_4.SetCellColor();
        }

        if (startBuildings.Count >= 6 && startBuildings[5] != null)
        {
            Building building_5 = Instantiate(startBuildings[5]);
            building_5.isStartBuilding = true;
            building_5.TransitionToDisable();
            Cell cell_5 = CellManager.Instance.LocateCell(3, 3);
            cell_5.AddCellBuilding(building_5);
            cell_5.SetCellColor();
        }
    }

    /// <summary>
    /// Adds up the keyed and unkeyed bonuses; with no entries it returns 0, which leaves only
    /// skillCoolSpeed as the rate.
    /// </summary>
    public float GetTotalCooldownBonus()
    {
        float total = 0f;

        // 添加所有动态Buff
        foreach (float value in dynamicCooldownBonuses.Values)
        {
            total += value;
        }

        // 添加所有静态Buff
        foreach (float value in staticCooldownBonuses)
        {
            total += value;
        }

        return total;
    }

    public void EquipGear(Gear gear)
    {
        if (gear == null)
        {
            return;
        }

        // 先卸载同槽位装备
        Gear currentGear = GetGearByType(gear.gearType);
        // Only a different item in the same slot is released, so equipping the gear that is
        // already there raises no unequip event.
        if (currentGear != null && currentGear != gear)
        {
            currentGear.RemoveEquipmentUser(this.id);
            GearManager.TriggerOnGearUnequipped(currentGear);
        }

        // 更新指挥官装备槽位
        switch (gear.gearType)
        {
            // Gear types other than 1 to 3 change no slot, but the commander is still registered
            // as a user below.
            case 1: currentGear_1 = gear; break;
            case 2: currentGear_2 = gear; break;
            case 3: currentGear_3 = gear; break;
        }

        // 添加新装备的使用者
        if (!gear.IsEquippedBy(this.id))
        {
            // The equip event fires only when this commander was not yet a user, so repeated calls
            // with the same gear raise it once.
            gear.AddEquipmentUser(this.id);
            GearManager.TriggerOnGearEquipped(gear);
        }
    }

    // 辅助方法：根据装备类型获取当前装备
    private Gear GetGearByType(int gearType)
    {
        switch (gearType)
        {
            case 1: return currentGear_1;
            case 2: return currentGear_2;
            case 3: return currentGear_3;
            // Unknown types return null, which EquipGear treats as an empty slot.
            default: return null;

        }
    }
}

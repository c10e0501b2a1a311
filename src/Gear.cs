/*
 * Holds one piece of gear: its id, obtain time, three mastery slots whose ids default to 1, 2 and
 * 3 at level 1, an optional relic mastery, and display and favorite flags. The commanders using it
 * are kept as ids, and the methods below check and change that list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Gear
{
    public int id; // 装备ID
    public DateTime obtainTime;
    public int masteryID_1 = 1; // 技能ID
    public int masteryLevel_1 = 1; // 技能等级
    public int masteryID_2 = 2; // 技能ID
    public int masteryLevel_2 = 1; // 技能等级
    public int masteryID_3 = 3; // 技能ID
    public int masteryLevel_3 = 1; // 技能等级
    public int masteryLevel_Relic = 1; // 圣物等级

    public int gearType;
    public int gearScore = 1;


    public int iconID;

    public string nameKey;

    public bool isRelicGear;
    public int masteryID_Relic;

    /// <summary>
    /// 记录装备当前被哪些指挥官装备
    /// </summary>
    public List<int> equippedByCommanderIDs = new List<int>();

    /// <summary>
    /// 该装备是否被收藏
    /// </summary>
    public bool isFavorite;

    /// <summary>
    /// 是否是新装备
    /// </summary>
    public bool isNew;

    /// <summary>
    /// 判断指定指挥官是否装备了这个装备
    /// </summary>
    public bool IsEquippedBy(int commanderID)
    {
        return equippedByCommanderIDs.Contains(commanderID);
    }

    /// <summary>
    /// 给某指挥官添加该装备
    /// </summary>
    public void AddEquipmentUser(int commanderID)
    {
        // The Contains check keeps each commander id in the list at most once.
        if (!equippedByCommanderIDs.Contains(commanderID))
        {
            equippedByCommanderIDs.Add(commanderID);
        }
    }

    /// <summary>
    /// 把指挥官从该装备的已装备列表中移除
    /// </summary>
    public void RemoveEquipmentUser(int commanderID)
    {
        // List.Remove drops the first match and does nothing when the id is absent.
        equippedByCommanderIDs.Remove(commanderID);
    }
}

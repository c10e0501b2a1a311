/*
 * Serializable data record for one commander: prefab, image and skill icon paths, keys for its
 * name, skill and talent texts, the skill's maximum count and cooldown, and upgrade text fields
 * for levels 2 to 5.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class CommanderConfig
{
    //index
    public int id;
    public string prefabPath;
    // 字典里的 Key (要显示的名字)
    public string commanderNameKey;
    public string ImagePath;
    public string skillIconPath;
    public string skillNameKey;
    public string skillDescriptionKey;

    public string skillDescriptionKey_Basic;


    public int skillMaxCount;
    public float skillCoolDown;

    public string talentDescKey;

    public string upgradeInfo_2;
    public string upgradeInfo_3;
    public string upgradeInfo_4;
    public string upgradeInfo_5;

}

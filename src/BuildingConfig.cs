/*
 * Serializable data record for one building type: its prefab path, the keys for its name and
 * descriptive texts, rarity, base production speed, gold cost and max HP.
 */
using UnityEngine;
using UnityEngine.EventSystems;
[System.Serializable]
public class BuildingConfig
{
    //index
    public int id;
    public string prefabPath;
    public string buildingName;
    // 字典里的 Key (要显示的名字)
    public string nameKey;
    public string productionTextKey;
    public string specialDescKey;
    public string cardDescKey;
    public int rare;
    public float basicProduceSpeed;
    public int goldCost;
    public string specialTipsKey;
    public string specialTipsKey2;
    public string specialTipsKey3;
    public string specialTipsKey4;
    public float maxHP;
}

/*
 * Serializable data record for one unit type: prefab path, combat stats (range, search radius,
 * attack, cooldown, speed, HP and armour with their base values), flight and targeting flags, and
 * the keys for its name and description.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class UnitConfig
{
    //index
    public int id; 
    public string prefabPath;// 路径

    //各种UnitData
    public string unitName;

    public float attackRange;
    public float searchRadius;
    public float radius;
    public float atk;
    public float attackCooldown;
    public float moveSpeed;
    public float maxHP;
    public float basicHP;
    public float armour;
    public float basicArmour;
    public float attackWindupTime;
    public bool antiArmour; // 反甲伤
    public bool fly;
    public bool groundOnly;
    public bool melee;
    public string nameKey;
    public string specialDescKey;
}

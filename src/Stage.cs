/*
 * Plain data record for one stage with no behaviour: identity and name key, map and enemy group
 * IDs, unlock prerequisites, difficulty settings, progress flags, and HP and attack values for
 * four numbered enemy towers and the enemy base.
 */
using UnityEngine;

public class Stage
{
    public int id;                  // 阶段ID
    public string name;             // 阶段名称
    public string nameKey;          // 阶段名称key
    public int mapID;               // 用于调用的地图信息
    public int[] enemyGroupsID;     // 该阶段所需的敌人数据

    public int[] unlockStageID;     // 解锁此阶段所需的之前阶段
    public bool isBrutalPlus;       // 是否为残暴加强版
    public int brutalLevel;         // 逐层增加的残暴难度
    public int[] whimID;            // 异想数组(启用的异想ID)
    public int dropLevel;           // 掉落的等级

    public bool isUnlock;           // 该阶段是否解锁
    public bool hasComplete;        // 该阶段是否完成

    public int enemyTower_1_HP;
    public int enemyTower_2_HP;
    public int enemyTower_3_HP;
    public int enemyTower_4_HP;
    public int enemyBase_HP;

    public int enemyTower_1_ATK;
    public int enemyTower_2_ATK;
    public int enemyTower_3_ATK;
    public int enemyTower_4_ATK;
    public int enemyBase_ATK;
}

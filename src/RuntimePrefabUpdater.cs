/*
 * Reads three comma-separated tables from Resources (units, buildings, commanders) and copies
 * their values onto the matching prefab assets at startup. Each Update method calls its loader,
 * which turns the table text into a list of config objects. It then loads each prefab as
 * "Prefabs/" plus the row's path and writes fields onto the Unit, Building or Commander component
 * found there. A missing prefab is logged and skipped, and a prefab lacking the component is
 * skipped without a log. Because the values are written on the prefab assets themselves, objects
 * instantiated from them afterwards carry the table values.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class RuntimePrefabUpdater : MonoBehaviour
{
    /// <summary>
    /// Runs once on start; buildings are applied after units, so when one prefab appears in both
    /// tables, the building table's maxHP overwrites the unit table's value.
    /// </summary>
    void Start()
    {
        UpdateUnitPrefabs();
        UpdateBuildingPrefabs();
        UpdateCommanderPrefabs();
    }

    public void UpdateUnitPrefabs()
    {
        // The loader parses the whole table before any prefab is touched, so a parse exception
        // leaves every unit prefab unchanged.
        List<UnitConfig> configList = LoadUnitsConfig();

        foreach (UnitConfig config in configList)
        {
            GameObject loadedPrefab = Resources.Load<GameObject>("Prefabs/" + config.prefabPath);

            if(loadedPrefab != null)
            {
                Unit unit = loadedPrefab.GetComponent<Unit>();

                if (unit != null)
                {
                    unit.unitName = config.unitName;

                    unit.attackRange = config.attackRange;
                    unit.searchRadius = config.searchRadius;
                    unit.radius = config.radius;

                    unit.basicAtk = config.atk;
                    unit.attackCooldown = config.attackCooldown;

                    unit.moveSpeed = config.moveSpeed;

                    unit.maxHP = config.maxHP;
                    // maxHP and basicHP both come from the one table column, so they start equal;
                    // armour and basicArmour below are paired the same way.
                    unit.basicHP = config.maxHP;

                    unit.armour = config.armour;
                    unit.basicArmour = config.armour;

                    unit.attackWindupTime = config.attackWindupTime;

                    unit.antiArmour = config.antiArmour;
                    unit.fly = config.fly;
                    unit.groundOnly = config.groundOnly;
                    unit.melee = config.melee;

                    unit.specialDescKey = config.specialDescKey;
                }
            }
            else
            {
                Debug.LogError("Prefab not found for " + config.prefabPath);
            }
        }
    }

    public void UpdateBuildingPrefabs()
    {
        List<BuildingConfig> configList = LoadBuildingsConfig();

        foreach(BuildingConfig config in configList)
        {
            GameObject loadedPrefab = Resources.Load<GameObject>("Prefabs/" + config.prefabPath);

            if(loadedPrefab != null)
            {
                Building building = loadedPrefab.GetComponent<Building>();

                if(building != null)
                {
                    building.buildingName = config.buildingName;
                    building.nameKey = config.nameKey;
                    building.productionTextKey = config.productionTextKey;
                    building.specialDescKey = config.specialDescKey;
                    building.cardDescKey = config.cardDescKey;

                    building.rare = config.rare;

                    building.basicProduceSpeed = config.basicProduceSpeed;

                    building.goldCost = config.goldCost;
                    
                    building.specialTipsKey = config.specialTipsKey;
                    building.specialTipsKey2 = config.specialTipsKey2;
                    building.specialTipsKey3 = config.specialTipsKey3;
                    building.specialTipsKey4 = config.specialTipsKey4;
                }

                // Building rows also write maxHP into a Unit component on the same prefab, if it
                // has one, even when the prefab has no Building component.
                Unit unit = loadedPrefab.GetComponent<Unit>();

                if(unit != null)  unit.maxHP = config.maxHP;
            }
            else
            {
                Debug.LogError("Prefab not found for " + config.prefabPath);
            }
        }
    }

    public void UpdateCommanderPrefabs()
    {
        List<CommanderConfig> configList = LoadCommanderConfig();

        foreach(CommanderConfig config in configList)
        {
            GameObject loadedPrefab = Resources.Load<GameObject>("Prefabs/" + config.prefabPath);

            if (loadedPrefab != null)
            {
                Commander commander = loadedPrefab.GetComponent<Commander>();

                if (commander != null)
                {
                    commander.id = config.id;

                    commander.commanderNameKey = config.commanderNameKey;
                    commander.skillNameKey = config.skillNameKey;
                    commander.skillDescriptionKey = config.skillDescriptionKey;
                    commander.talentDescKey = config.talentDescKey;

                    commander.skillMaxCount = config.skillMaxCount;
                    commander.skillCoolDown = config.skillCoolDown;
                }
            }
            else
            {
                Debug.LogError("Prefab not found for " + config.prefabPath);
            }
        }
    }

    /// <summary>
    /// Parses Resources/Table/Unit by splitting on '\n', skipping the first line as a header and
    /// any blank line, then splitting each row on ','. Fields are taken by fixed column index, so
    /// inserting a column in the table shifts every later field. An int or bool column that fails
    /// to parse throws and aborts the whole load, while float columns fall back to 0. If the table
    /// asset is absent, Resources.Load returns null and reading its text throws.
    /// </summary>
    static List<UnitConfig> LoadUnitsConfig()
    {
        List<UnitConfig> configList = new List<UnitConfig>();

        TextAsset textAsset = Resources.Load<TextAsset>("Table/Unit");
        string[] lines = textAsset.text.Split('\n');

        // 跳过文件第1行（标题）
        for (int i = 1; i < lines.Length; i++)
        {
            if (string.IsNullOrWhiteSpace(lines[i])) continue;

            string[] content = lines[i].Split(',');
            // For a row starting "7,Units/Knight,Knight", id becomes 7 and UpdateUnitPrefabs later
            // loads "Prefabs/Units/Knight"; bool columns accept true or false in any letter case.
            // A field cannot contain a comma, since the split has no quoting.
            UnitConfig config = new UnitConfig
            {
                id = int.Parse(content[0]),
                prefabPath = content[1],
                unitName = content[2],

                // 单位属性
                attackRange = SafeParseFloat(content[3]),
                searchRadius = SafeParseFloat(content[4]),
                radius = SafeParseFloat(content[5]),

                // 攻击力和攻击速度
                atk = SafeParseFloat(content[6]),
                attackCooldown = SafeParseFloat(content[7]),

                // 移动速度
                moveSpeed = SafeParseFloat(content[8]),

                // 生命值
                maxHP = SafeParseFloat(content[9]),

                // 护甲
                armour = SafeParseFloat(content[10]),

                // 动作延迟
                attackWindupTime = SafeParseFloat(content[11]),

                // 布尔值类型（可能需要转换大小写）
                antiArmour = bool.Parse(content[12].ToLower()),
                fly = bool.Parse(content[13].ToLower()),
                groundOnly = bool.Parse(content[14].ToLower()),
                melee = bool.Parse(content[15].ToLower()),

                // 附加属性
                specialDescKey = content[17]
            };

            configList.Add(config);
        }

        return configList;
    }

    /// <summary>
    /// Same header and blank-line handling as the unit loader, for Resources/Table/Building with
    /// columns 0 to 14. rare, goldCost and maxHP use int.Parse and throw on a value such as "2.5",
    /// while basicProduceSpeed falls back to 0.
    /// </summary>
    static List<BuildingConfig> LoadBuildingsConfig()
    {
        List<BuildingConfig> configList = new List<BuildingConfig>();

        TextAsset textAsset = Resources.Load<TextAsset>("Table/Building");
        string[] lines = textAsset.text.Split('\n');

        for(int i = 1; i < lines.Length; i++)
        {
            if(!string.IsNullOrWhiteSpace(lines[i]))
            {
                string[] content = lines[i].Split(',');

                BuildingConfig config = new BuildingConfig
                {
                    id = int.Parse(content[0]),
                    prefabPath = content[1],

                    buildingName = content[2],
                    nameKey = content[3],
                    productionTextKey = content[4],
                    specialDescKey = content[5],
                    cardDescKey = content[6],

                    rare = int.Parse(content[7]),

                    basicProduceSpeed = SafeParseFloat(content[8]),
                    goldCost = int.Parse(content[9]),

                    specialTipsKey = content[10],
                    specialTipsKey2 = content[11],
                    specialTipsKey3 = content[12],
                    specialTipsKey4 = content[13],

                    maxHP = int.Parse(content[14])
                };

                configList.Add(config);
            }
        }

        return configList;
    }

    /// <summary>
    /// Reads Resources/Table/Commander the same way, mapping columns 0, 1 and 3 to 14.
    /// skillMaxCount throws on a non-integer, while skillCoolDown uses the float fallback.
    /// </summary>
    static List<CommanderConfig> LoadCommanderConfig()
    {
        List<CommanderConfig> configList = new List<CommanderConfig>();

        TextAsset textAsset = Resources.Load<TextAsset>("Table/Commander");
        string[] lines = textAsset.text.Split('\n');

        for(int i = 1;i < lines.Length;i++)
        {
            if(!string.IsNullOrWhiteSpace(lines[i]))
            {
                string[] content = lines[i].Split(',');

                CommanderConfig config = new CommanderConfig()
                {
                    id = int.Parse(content[0]),
                    prefabPath = content[1],

                    commanderNameKey = content[3],
                    ImagePath = content[4],
                    skillIconPath = content[5],
                    skillNameKey = content[6],
                    skillDescriptionKey = content[7],
                    skillMaxCount = int.Parse(content[8]),
                    skillCoolDown = SafeParseFloat(content[9]),

                    talentDescKey = content[10],

                    upgradeInfo_2 = content[11],
                    upgradeInfo_3 = content[12],
                    upgradeInfo_4 = content[13],
                    upgradeInfo_5 = content[14],
                };

                configList.Add(config);
            }
        }

        return configList;
    }

    /// <summary>
    /// Parses with the invariant culture, so "0.5" reads as 0.5 whatever the player's system locale
    /// is; NumberStyles.Any also accepts surrounding spaces and a sign. Any text that fails,
    /// including an empty field, is logged and becomes 0, so a blank float column yields a zero
    /// stat on the prefab.
    /// </summary>
    private static float SafeParseFloat(string value)
    {
        // 使用TryParse方法尝试解析字符串为浮点数
        if(float.TryParse(value, 
                          NumberStyles.Any, 
                          CultureInfo.InvariantCulture, 
                          out float result
           ))
        {
            // 解析成功，返回解析后的浮点数
            return result;
        }
        else
        {
            // 解析失败，输出错误信息
            Debug.LogError("解析浮点数失败: " + value);
            // 返回默认值0
            return 0.0f;
        }
    }
}

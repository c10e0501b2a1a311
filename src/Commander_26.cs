/*
 * Sells stat bonuses for parts. Each skill use pays currentCost, then adds one Bonus value to one
 * of nine hidden counters, chosen by a random row (A, B or C) and a random stat (attack, HP or
 * armour). In GameScene, start zeroes the counters and resets the cost. Every three unscaled
 * seconds, update recomputes the cost from the army size and refreshes the description, which
 * reports the cost and all nine counters.
 */
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Commander_26 : Commander
{
    public int basicCost;
    private int currentCost;
    public int Bonus_ATK;
    public int Bonus_HP;
    public int Bonus_Armour;

    /// <summary>
    /// These nine counters grow only through the skill here and are passed to the description text
    /// in A, B, C order, each as attack, HP, armour.
    /// </summary>
    [HideInInspector]
    public int A_ATK;
    [HideInInspector]
    public int A_HP;
    [HideInInspector]
    public int A_Armour;
    [HideInInspector]
    public int B_ATK;
    [HideInInspector]
    public int B_HP;
    [HideInInspector]
    public int B_Armour;
    [HideInInspector]
    public int C_ATK;
    [HideInInspector]
    public int C_HP;
    [HideInInspector]
    public int C_Armour;

    [HideInInspector]
    public float timer;

    public AudioClip skillSound;

    //特效
    public string canvasName; // Canvas 对象的名称
    public string targetChildName; // 目标子节点的名称
    public GameObject skillEffect; // 生成的预制体

    protected override void CommanderSpecialStart()
    {
        if (SceneManager.GetActiveScene().name != "GameScene")
        {
            return;
        }
        currentCost = basicCost;
        timer = 0f;
        A_ATK = 0;
        A_HP = 0;
        A_Armour = 0;
        B_ATK = 0;
        B_HP = 0;
        B_Armour = 0;
        C_ATK = 0;
        C_HP = 0;
        C_Armour = 0;
    }

    protected override void CommanderSpecialUpdate()
    {
        // Unscaled time keeps this refresh running while the game's time scale is slowed or zero.
        timer += Time.unscaledDeltaTime;
        if (timer >= 3f)
        {
            timer = 0;
            // The cost falls by 0.1% of basicCost per army unit, rounded. With basicCost 200 and
            // 25 units it is 200 - round(5) = 195. It is always recomputed from basicCost, so the
            // discount follows the current army count instead of stacking.
            currentCost = basicCost - Mathf.RoundToInt(basicCost * UnitManager.instance.armyUnitList.Count * 0.001f);

            UpdateSkillDescContent();
        }
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {
        skillDescription_current = LanguageDynamic.CombineText("SkillDesc_26", currentCost, A_ATK, A_HP, A_Armour, B_ATK, B_HP, B_Armour, C_ATK, C_HP, C_Armour);
    }

    protected override void CommanderSpecialSkill()
    {
        // The check uses the same currentCost the description is built from. A shortfall plays the
        // error sound and changes nothing.
        if(currentCost > PartsManager.instance.currentPartsAmount)
        {
            AudioManager.Instance.PlayErrorSound();
            return;
        }
        PartsManager.instance.SubParts(currentCost, false);

        if (skillEffect != null)
        {
            ShowSkillEffect();
        }

        // The int Random.Range excludes 4, so row and type are each 1, 2 or 3 with equal chance,
        // and exactly one of the nine counters is raised per use.
        int row = UnityEngine.Random.Range(1, 4);
        int type = UnityEngine.Random.Range(1, 4);
        if(row == 1)
        {
            if(type == 1)
            {
                A_ATK += Bonus_ATK;
            }
            if (type == 2)
            {
                A_HP += Bonus_HP;
            }
            if (type == 3)
            {
                A_Armour += Bonus_Armour;
            }
        }
        if (row == 2)
        {
            if (type == 1)
            {
                B_ATK += Bonus_ATK;
            }
            if (type == 2)
            {
                B_HP += Bonus_HP;
            }
            if (type == 3)
            {
                B_Armour += Bonus_Armour;
            }
        }
        if (row == 3)
        {
            if (type == 1)
            {
                C_ATK += Bonus_ATK;
            }
            if (type == 2)
            {
                C_HP += Bonus_HP;
            }
            if (type == 3)
            {
                C_Armour += Bonus_Armour;
            }
        }
        UpdateSkillDescContent();

        // The sound and the skill-used call run only after a successful purchase.
        AudioManager.Instance.PlayUISound(skillSound, 1, true);
        CommanderManager.instance.CommanderSkillUsed();
    }

    /// <summary>
    /// Looks up the named Canvas and then its named child. If either is missing it logs an error
    /// and spawns nothing.
    /// </summary>
    private void ShowSkillEffect()
    {
        // 查找 Canvas 对象
        GameObject canvasObject = GameObject.Find(canvasName);
        if (canvasObject == null)
        {
            Debug.LogError("未找到Canvas对象: " + canvasName);
            return;
        }

        // 获取 Canvas 组件
        Canvas canvas = canvasObject.GetComponent<Canvas>();
        if (canvas == null)
        {
            Debug.LogError("Canvas对象上没有Canvas组件: " + canvasName);
            return;
        }

        // 在 Canvas 下查找目标子节点
        Transform target = canvas.transform.Find(targetChildName);

        if (target == null)
        {
            Debug.LogError("目标子节点未找到: " + targetChildName);
            return;
        }

        // skillEffect作为目标子节点的子节点生成
        GameObject newObject = Instantiate(skillEffect, target.position, target.rotation);
        Debug.Log("生成特效");
        // Assigning parent keeps the world transform, so scale, local position and rotation are
        // overwritten afterwards to place the effect in the child's space.
        newObject.transform.parent = target.transform;
        var scale = new Vector3(100, 100, 1);
        newObject.transform.localScale = scale;
        newObject.transform.localPosition = new Vector3(-673, -212, 0);
        newObject.transform.localRotation = Quaternion.identity;
    }
}

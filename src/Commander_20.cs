/*
 * A commander whose skill advances through six stages held in type, each cast applying one
 * permanent change and moving to the next. Every cast first shows the effect if one is set, plays
 * the sound and records the skill as used. It then runs the branch for the current stage and
 * rebuilds the description so it names the following stage. Stage effects reach only the army
 * units and buildings present at cast time. After the sixth cast type is 7, no branch matches, and
 * the skill button has been scaled to zero.
 */
using System.Collections.Generic; // Added for List
using System.Collections;       // Added for IEnumerator
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Localization.Components;

public class Commander_20 : Commander
{
    /// <summary>
    /// Current stage: 1 to 6 while the skill is usable and 7 once it is exhausted; it is set to 1
    /// only when started in GameScene.
    /// </summary>
    public int type;
    public AudioClip skillSound;
    public string canvasName; // Canvas的名称
    public string targetChildName; // 要找到坐标的子节点名称
    public GameObject skillEffect;

    protected override void CommanderSpecialStart()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameScene") return;

        type = 1;
        CommanderManager.instance.luggage.transform.localScale = Vector3.zero;
        UnitManager.instance.unitCountText.gameObject.SetActive(true);
        UnitManager.instance.alwaysShowArmyUnitCount = true;
        UnitManager.instance.enemyCountText.gameObject.SetActive(true);
    }

    protected override void CommanderSpecialUpdate()
    {
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {
        // With type 7 no branch matches, so the last stage's text is kept.
        if(type == 1)
        {
            skillDescription_current = LanguageDynamic.CombineText("SkillDesc_Basic_20");
        }
        if (type == 2)
        {
            skillDescription_current = LanguageDynamic.CombineText("SkillDesc_20_2");
        }
        if (type == 3)
        {
            skillDescription_current = LanguageDynamic.CombineText("SkillDesc_20_3");
        }
        if (type == 4)
        {
            skillDescription_current = LanguageDynamic.CombineText("SkillDesc_20_4");
        }
        if (type == 5)
        {
            skillDescription_current = LanguageDynamic.CombineText("SkillDesc_20_5");
        }
        if (type == 6)
        {
            skillDescription_current = LanguageDynamic.CombineText("SkillDesc_20_6");
        }
    }

    protected override void CommanderSpecialSkill()
    {

        if (skillEffect != null)
        {
            ShowSkillEffect();
        }

        AudioManager.Instance.PlayUISound(skillSound, 1.0f, true);

        CommanderManager.instance.CommanderSkillUsed();

        if (type == 1)
        {
            // Scaling to zero hides the bar while leaving its object active.
            PortalManager.instance.progressBar_2.gameObject.transform.localScale = Vector3.zero;
            foreach (var item in UnitManager.instance.armyUnitList)
            {
                item.antiArmour = true;
            }
            type = 2;
        }
        else if (type == 2)
        {
            type = 3;

            foreach (Unit unit in UnitManager.instance.armyUnitList)
            {
                unit.armour += 5;
            }

            foreach (var item in BuildingManager.instance.buildingList)
            {
                item.UpdateSoulText();
            }
        }
        else if (type == 3)
        {
            foreach (var unit in UnitManager.instance.armyUnitList)
            {
                // Mathf.RoundToInt rounds halves to even, so a basicAtk of 5 adds 2 and a basicAtk
                // of 7 adds 4.
                unit.currentAtk += Mathf.RoundToInt(unit.basicAtk / 2f);
            }
            CardShopManager.instance.refreshUI.SetActive(false);

            type = 4;
        }
        else if (type == 4)
        {
            PortalManager.instance.requireTime = 15;
            PortalManager.instance.UpdateTimeText();
            // Only a level-up already in progress is stopped and its slider hidden; the button and
            // cost text are hidden in either case.
            if (LevelManager.instance.isProgessing == true)
            {
                LevelManager.instance.isProgessing = false;
                LevelManager.instance.slider.gameObject.SetActive(false);
            }
            LevelManager.instance.lvUpButton.SetActive(false);
            LevelManager.instance.costText.gameObject.SetActive(false);

            type = 5;
        }
        else if (type == 5)
        {

            foreach (var item in UnitManager.instance.armyUnitList)
            {
                // Both maximum and current HP rise by the base HP, so a unit at 40 of 60 HP with
                // basicHP 60 ends at 100 of 120.
                item.maxHP += Mathf.RoundToInt(item.basicHP);
                item.currentHP += Mathf.RoundToInt(item.basicHP);
            }

            BuildingManager.instance.canMove = false;
            type = 6;
        }
        else if (type == 6)
        {
            // Hides the skill control; with type 7, no stage branch would run on a later cast.
            CommanderManager.instance.skill.transform.localScale = Vector3.zero;
            type = 7;
        }

        // Rebuilt after type changes, so the description matches the next stage.
        UpdateSkillDescContent();

    }


    /// <summary>
    /// Uses the same lookup by canvas name and child name as the other commanders, logging and
    /// returning when anything is missing. The effect is enlarged 100 times and placed at local
    /// offset (-673, -212).
    /// </summary>
    private void ShowSkillEffect()
    {
        GameObject canvasObject = GameObject.Find(canvasName);

        if (canvasObject == null)
        {
            Debug.LogError("未找到Canvas对象: " + canvasName);
            return;
        }

        Canvas canvas = canvasObject.GetComponent<Canvas>();
        if (canvas == null)
        {
            Debug.LogError("Canvas对象上没有Canvas组件: " + canvasName);
            return;
        }

        Transform targetChild = canvas.transform.Find(targetChildName);

        if (targetChild == null)
        {
            Debug.LogError("目标子节点未找到: " + targetChildName);
            return;
        }

        GameObject newEffect = Instantiate(skillEffect, targetChild.position, targetChild.rotation);
        Debug.Log("生成特效");
        newEffect.transform.parent = targetChild.transform;
        newEffect.transform.localScale = new Vector3(100, 100, 1);
        newEffect.transform.localPosition = new Vector3(-673, -212, 0);
        newEffect.transform.localRotation = Quaternion.identity;
    }



}

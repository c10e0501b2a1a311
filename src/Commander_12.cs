/*
 * A commander whose skill only attaches skillPreCastPrefab to the cursor; its description shows
 * the complement of UnitManager's current temptation rate.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Localization.Components;

public class Commander_12:Commander
{
    public GameObject skillPreCastPrefab;

    protected override void CommanderSpecialStart()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameScene") return;

        
    }

    protected override void CommanderSpecialUpdate()
    {

    }

    protected override void CommanderSpecialSkillTextUpdate()
    {
        // Example: a temptationRate_current of 30 is shown as 70.
        skillDescription_current = LanguageDynamic.CombineText("SkillDesc_12", 100 - UnitManager.instance.temptationRate_current);

    }

    protected override void CommanderSpecialSkill()
    {
        HandManager.instance.AddSkillPreCastOnCursor(skillPreCastPrefab);
    }
}

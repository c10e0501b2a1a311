/*
 * In GameScene, raises the building manager's overdrive limit by five and sets its explode rate to
 * 1. It then shows the explode rate display and refreshes both texts so they match the new values.
 * The skill places a pre-cast object on the cursor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Commander_29 : Commander
{
    public GameObject skillPreCastPrefab;
    protected override void CommanderSpecialStart()
    {
        if (SceneManager.GetActiveScene().name != "GameScene")
        {
            return;
        }
        BuildingManager.instance.MaxOverdriveBuildings += 5;
        BuildingManager.instance.UpdateOverdriveText();
        BuildingManager.instance.explodeRate = 1;
        CommanderManager.instance.explodeRate.gameObject.SetActive(true);
        CommanderManager.instance.UpdateExplodeRateText();
    }

    protected override void CommanderSpecialUpdate()
    {

    }

    protected override void CommanderSpecialSkillTextUpdate()
    {

    }

    protected override void CommanderSpecialSkill()
    {
        HandManager.instance.AddSkillPreCastOnCursor(skillPreCastPrefab);
    }
}

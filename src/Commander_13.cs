/*
 * A commander that spawns a dog army unit at the portal when started in GameScene, and whose skill
 * puts skillPreCastPrefab on the cursor.
 */
using UnityEngine;

public class Commander_13 : Commander
{
    public GameObject skillPreCastPrefab;
    protected override void CommanderSpecialStart()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameScene") return;

        // Runs once per start, and only after the scene check has passed.
        UnitManager.instance.SpawnArmyUnit(UnitManager.instance.dog, PortalManager.instance.portalPosition.position);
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

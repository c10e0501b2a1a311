/*
 * A commander whose only behaviour is a skill that hands skillPreCastPrefab to HandManager to
 * follow the cursor; the other hooks are empty.
 */
using UnityEngine;

public class Commander_16 : Commander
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
    }

    protected override void CommanderSpecialSkill()
    {
        HandManager.instance.AddSkillPreCastOnCursor(skillPreCastPrefab);
    }
}

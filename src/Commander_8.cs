/*
 * Apart from the game scene check, start, update and text do nothing. The skill passes
 * skillPreCastPrefab to the hand manager, which attaches it to the cursor.
 */
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Commander_8 : Commander
{
    public GameObject skillPreCastPrefab;
    protected override void CommanderSpecialStart()
    {
        if (SceneManager.GetActiveScene().name != "GameScene")
        {
            return;
        }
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

/*
 * All four hooks are empty. The game scene check in start has nothing after it, so it changes
 * nothing either way, and the skill does nothing.
 */
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Commander_A : Commander
{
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
      
    }
}

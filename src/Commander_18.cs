/*
 * A commander whose skill spawns the fireWall prefab at a fixed world point, plays its sound at
 * 0.6 volume and records the skill as used.
 */
using UnityEngine;

public class Commander_18 : Commander
{
    public GameObject fireWall;
    public AudioClip skillSound;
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
        // Z stays 0, so the wall always appears at (-13.2, 3.2) whatever the camera or units are
        // doing.
        Vector3 firewallPos = Vector3.zero;
        firewallPos.x = -13.2f;
        firewallPos.y = 3.2f;
        Instantiate(fireWall, firewallPos,Quaternion.identity);
        AudioManager.Instance.PlayUISound(skillSound, 0.6f, true);
        CommanderManager.instance.CommanderSkillUsed();
    }
}

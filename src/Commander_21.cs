/*
 * A commander whose skill places skillPreCastPrefab on the cursor and whose description lists the
 * turret's stats plus the atkBonus, hpBonus and rangeBonus fields, which start at 0 in GameScene.
 */
using UnityEngine;

public class Commander_21 : Commander
{
    public GameObject skillPreCastPrefab;
    public Unit turret;

    public float atkBonus;
    public float hpBonus;
    public float rangeBonus;

    protected override void CommanderSpecialStart()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameScene") return;

        atkBonus = 0;
        hpBonus = 0;
        rangeBonus = 0;
    }

    protected override void CommanderSpecialUpdate()
    {
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {
        // Example: a turret basicHP of 200 with an hpBonus of 50 is shown as 250.
        skillDescription_current = LanguageDynamic.CombineText("SkillDesc_21",(turret.basicHP + hpBonus).ToString(), (turret.basicAtk + atkBonus).ToString(), (turret.attackRange + rangeBonus).ToString());

    }

    protected override void CommanderSpecialSkill()
    {
        HandManager.instance.AddSkillPreCastOnCursor(skillPreCastPrefab);
    }
}

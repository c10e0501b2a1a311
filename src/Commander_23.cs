/*
 * A commander whose skill places skillPreCastPrefab on the cursor and whose description value
 * grows with the number of buildings whose nameKey is BuildingName_166.
 */
using UnityEngine;

public class Commander_23 : Commander
{
    public GameObject skillPreCastPrefab;
    private float timer;

    protected override void CommanderSpecialStart()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameScene") return;
        timer = 0;
    }

    protected override void CommanderSpecialUpdate()
    {
        // Unscaled time keeps the five-second refresh running even while the game's time scale is
        // 0.
        timer += Time.unscaledDeltaTime;
        if (timer >= 5f)
        {
            timer = 0;
            UpdateSkillDescContent();
        }
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {
        int count = 0;
        foreach (var building in BuildingManager.instance.buildingList)
        {
            if (building.nameKey == "BuildingName_166")
            {
                count++;
            }
        }

        // Example: three such buildings give 20 + 3*5 = 35.
        skillDescription_current = LanguageDynamic.CombineText("SkillDesc_23", 20 + count*5);

    }

    protected override void CommanderSpecialSkill()
    {
        HandManager.instance.AddSkillPreCastOnCursor(skillPreCastPrefab);
    }
}

/*
 * Before placing a skill pre-cast object on the cursor, stores in currentScale a size factor from
 * how many buildings carry a given name key.
 */
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Commander_27 : Commander
{
    public GameObject skillPreCastPrefab;
    public float currentScale;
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
        UpdateScale();
        HandManager.instance.AddSkillPreCastOnCursor(skillPreCastPrefab);
    }

    private void UpdateScale()
    {
        int bigBellCount = 0;
        foreach (var building in BuildingManager.instance.buildingList)
        {
            if (building.nameKey == "BuildingName_179")
            {
                bigBellCount++;
            }
        }
        // Each matching building adds 0.112, so three such buildings give 1 + 0.336 = 1.336, and
        // none leaves it at 1.
        currentScale = 1f + 0.112f * bigBellCount;
    }
}

/*
 * Keeps NecroSpireCount as the number of listed buildings that carry a Commander_4_Necrospire
 * component, recounting from zero on each check. The skill places a pre-cast object on the cursor.
 */
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Commander_4 : Commander
{
    public GameObject skillPreCastPrefab;

    private float calculateSpireCountTime = 5f;
    public int NecroSpireCount;
    private float calculateSpireCountTimer;
    protected override void CommanderSpecialStart()
    {
        if (SceneManager.GetActiveScene().name != "GameScene")
        {
            return;
        }
        NecroSpireCount = 0;
    }

    protected override void CommanderSpecialUpdate()
    {
        calculateSpireCountTimer += Time.unscaledDeltaTime;
        // calculateSpireCountTimer is not reset in this class, so once it passes five unscaled
        // seconds the recount runs on every update.
        if(calculateSpireCountTimer >= calculateSpireCountTime)
        {
            UpdateNecroSpireCount();
        }
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {

    }

    protected override void CommanderSpecialSkill()
    {
        HandManager.instance.AddSkillPreCastOnCursor(skillPreCastPrefab);
    }

    public void UpdateNecroSpireCount()
    {
        NecroSpireCount = 0;
        foreach (var building in BuildingManager.instance.buildingList)
        {
            // Null entries in the building list are skipped and not counted.
            if (building != null && building.GetComponent<Commander_4_Necrospire>() != null)
            {
                NecroSpireCount ++;
            }
        }
    }
}

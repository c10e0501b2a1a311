/*
 * Each production grows the Commander_2 scale and scaleBonus, then rewrites the description of
 * each Crystal_2 with the total bonus as a rounded percent. If the current commander has no
 * Commander_2 component, nothing happens.
 */
using UnityEngine;

public class Crystal_2 : Building
{
    public float produceScaleBonus;

    protected override void BuildingSpecialProduce()
    {
        Commander_2 commander = CommanderManager.instance.currentCommander.GetComponent<Commander_2>();
        if (commander != null)
        {
            
            // Actual scale grows by bonus × basic scale × 0.56, for example 0.1 × 2 × 0.56 =
            // 0.112, while scaleBonus records the unscaled 0.1.
            commander.currentScale += produceScaleBonus * commander.basicSacle * 0.56f ;
            commander.scaleBonus += produceScaleBonus;
            foreach (var building in BuildingManager.instance.buildingList)
            {
                if (building.GetComponent<Crystal_2>() != null)
                {
                    // If the header key resolves to "null", the header line is left out.
                    if (LanguageDynamic.CombineText("BuildingSpecialDesc_24") != "null")
                    {
                        building.specialDescText = LanguageDynamic.CombineText("BuildingSpecialDesc_24") + "\n" +
                                                   LanguageDynamic.CombineText("BuildingSpecialDesc_15_0") + "<color=#83FF86>" +
                                                   (Mathf.RoundToInt(commander.scaleBonus * 100f)) + "%</color>";
                    }
                    else
                    {
                        // Both branches show scaleBonus as a percent: 0.15 is shown as 15%.
                        building.specialDescText = LanguageDynamic.CombineText("BuildingSpecialDesc_15_0") + "<color=#83FF86>" +
                                                   (Mathf.RoundToInt(commander.scaleBonus * 100f)) + "%</color>";
                    }
                        
                }
            }
        }
    }
}

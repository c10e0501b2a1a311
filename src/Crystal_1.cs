/*
 * Each production adds produceDamageBonus to the Commander_2 attack and rewrites the description
 * of each Crystal_1 with the total gain over basic attack. If the current commander has no
 * Commander_2 component, nothing happens.
 */
using DG.Tweening;
using UnityEngine;

public class Crystal_1 : Building
{
    public float produceDamageBonus;

    protected override void BuildingSpecialProduce()
    {
        Commander_2 commander = CommanderManager.instance.currentCommander.GetComponent<Commander_2>();
        if (commander != null)
        {
            commander.currentAtk += produceDamageBonus;
            CommanderManager.instance.UpdateSkillDescTipsText();
            // Every Crystal_1 shows the same shared total, so each one is refreshed, not only this
            // one.
            foreach (var building in BuildingManager.instance.buildingList)
            {
                if (building.GetComponent<Crystal_1>() != null)
                {
                    // When the header key resolves to the literal text "null", only the gain line
                    // is shown. For example, basicAtk 10 and currentAtk 14 show a gain of 4.
                    if (LanguageDynamic.CombineText("BuildingSpecialDesc_15") != "null")
                    {
                        building.specialDescText = LanguageDynamic.CombineText("BuildingSpecialDesc_15") + "\n" +
                                                   LanguageDynamic.CombineText("BuildingSpecialDesc_15_0") + "<color=#83FF86>" +
                                                   (commander.currentAtk - commander.basicAtk) + "</color>";
                    }
                    else
                    {
                        building.specialDescText = LanguageDynamic.CombineText("BuildingSpecialDesc_15_0") +
                                              "<color=#83FF86>" + (commander.currentAtk - commander.basicAtk) +
                                              "</color>";
                    }
                }
            }
        }
    }
}

/*
 * Boxing club building whose production permanently raises the shared melee HP bonus in
 * UnitManager, and the melee attack bonus too when relic 40 is active. The bonus is global, so
 * each production refreshes the description of every BoxingClub in buildingList, and all of them
 * show the same totals.
 */
using UnityEngine;

public class BoxingClub : Building
{
    public float bonusPercent = 0.01f;

    protected override void BuildingSpecialAwake()
    {
        UpdateDescText();
    }

    protected override void BuildingSpecialProduce()
    {
        UnitManager.instance.hpBonus_Melee += bonusPercent;
        if (RelicManager.instance.CheckRelicActive(40))
        {
            UnitManager.instance.atkBonus_Melee += bonusPercent;
        }
        // Shows bonusPercent as a whole percent: the default 0.01 displays as +1%.
        string produceText = "<color=#83FF86>+"+ Mathf.Floor(bonusPercent * 100).ToString() + "%</color>";
        ProduceNumberController.instance.SpawnProduceText(produceText, this.transform.position);
        
        foreach (var building in BuildingManager.instance.buildingList)
        {
            if (building.GetComponent<BoxingClub>() != null)
            {
                building.GetComponent<BoxingClub>().UpdateDescText();
            }
        }
    }
    
    public void UpdateDescText()
    {
        // When the lookup returns the text "null", the description is blanked instead of showing
        // the bonus lines.
        if (LanguageDynamic.CombineText("BuildingSpecialDesc_25") != "null")
        {
            // Totals are floored, so an hpBonus_Melee of 0.035 shows as 3%.
            specialDescText = LanguageDynamic.CombineText("BuildingSpecialDesc_25") + "\n" + 
                              LanguageDynamic.CombineText("BuildingSpecialDesc_25_0") +
                              "<color=#83FF86>" + 
                              Mathf.Floor(UnitManager.instance.hpBonus_Melee * 100).ToString() + "%</color>";
                       
            if (RelicManager.instance.CheckRelicActive(40))
            {
                specialDescText = specialDescText + "\n" + 
                                  LanguageDynamic.CombineText("BuildingSpecialDesc_25_1") +
                                  "<color=#83FF86>" + 
                                  Mathf.Floor(UnitManager.instance.atkBonus_Melee * 100).ToString() + "%</color>";
            }
        }
        else
        {
            specialDescText = "";
        }
        
    }
    
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int adjacentBuildingNum = CalculateAdjacentBuildingsByType(BuildingType.Stone);
        if (adjacentBuildingNum != 0)
        {
            // Scales with each adjacent Stone building: two give 0.2.
            AddProductionSpeedBonusFromBuildings(this, 0.1f * adjacentBuildingNum);
        }
    }
}

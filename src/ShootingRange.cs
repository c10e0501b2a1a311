/*
 * Each production raises the shared ranged attack bonus by bonusPercent, and with relic 44 the
 * ranged health bonus too. It then refreshes the description of every ShootingRange, since they
 * all show the same totals. It also gains 0.1 production speed per adjacent Factory.
 */
using UnityEngine;

public class ShootingRange : Building
{
    public float bonusPercent = 0.01f;//加成比例
    protected override void BuildingSpecialAwake()
    {
        UpdateDescText();
    }

    protected override void BuildingSpecialProduce()
    {
        UnitManager.instance.atkBonus_Range += bonusPercent;//增加攻击力
        if(RelicManager.instance.CheckRelicActive(44))//瞄准战术
        {
            UnitManager.instance.hpBonus_Range += bonusPercent;//增加生命值
        }
        // Shows this production's gain floored to a whole percent, in green.
        string produceText1 = "<color=#83FF86>+" + Mathf.Floor(bonusPercent*100).ToString() + "%</color>";//左加右绿
        ProduceNumberController.instance.SpawnProduceText(produceText1,transform.position);

        // Every range is updated because the bonus lives in UnitManager, not in this building.
        foreach(Building building in BuildingManager.instance.buildingList)
        {
            if(building.GetComponent<ShootingRange>()  != null)//如果是靶场
            {
                building.GetComponent<ShootingRange>().UpdateDescText();
            }
        }
    }
    public void UpdateDescText()
    {
        // A localized result of the literal string "null" clears the description instead.
        if(LanguageDynamic.CombineText("BuildingSpecialDesc_21") != "null")
        {
            // Lists the accumulated total, e.g. 0.05 shown as 5%, not this building's share.
            specialDescText = LanguageDynamic.CombineText("BuildingSpecialDesc_21") + "\n" + LanguageDynamic.CombineText("BuildingSpecialDesc_21_0")
            + "<color=#83FF86>" + Mathf.Floor(UnitManager.instance.atkBonus_Range*100).ToString() +"%</color>";
            if(RelicManager.instance.CheckRelicActive(44))//瞄准战术
            {
                specialDescText += "\n" + LanguageDynamic.CombineText("BuildingSpecialDesc_21_1") + "<color=#83FF86>" + Mathf.Floor(UnitManager.instance.hpBonus_Range*100).ToString() +"%</color>";
            }
        }
        else
        {
            specialDescText = "";
        }
    }

    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int factroyNumber = CalculateAdjacentBuildingsByType(BuildingType.Factory);
        if(factroyNumber != 0)
        {
            AddProductionSpeedBonusFromBuildings(this,0.1f*factroyNumber);
        }
    }
}

/*
 * Produces units, with a speed bonus of speedBonusPerSkill for each skill counted on the current
 * commander. For example, 3 skills at 0.1 give +0.3.
 */
using UnityEngine;

public class Commander_7_BatCamp : Building
{
    public float speedBonusPerSkill;
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int skillNum = CommanderManager.instance.currentCommander.skillcurrentCount;
        AddProductionSpeedBonusFromBuildings(this,skillNum * speedBonusPerSkill);
    }

    protected override void BuildingSpecialBattleCry()
    {
        
    }

    protected override void BuildingSpecialUpdate()
    {
        
    }

    protected override void BuildingSpecialProductionRefresh()
    {
        
    }

    protected override void BuildingSpecialProduce()
    {
        SpawnUnit();
    }
}

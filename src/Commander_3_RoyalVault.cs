/*
 * Speeds itself up with the number of distinct buildings. On each production it shortens the
 * current commander's skill cooldown by coolDownReduce seconds, but only while the skill's charges
 * are not full.
 */
using UnityEngine;
using TMPro;

public class Commander_3_RoyalVault : Building
{
    private float currentSpecialSpeedBonus;
    public int coolDownReduce = 5;
    protected override void BuildingSpecialUpdate()
    {

    }
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int differentBuildingCount = BuildingManager.instance.CalculateDifferentBuildingCount();
        currentSpecialSpeedBonus = -0.05f;
        // The bonus starts at -0.05 and adds 0.05 per distinct building, so one building gives 0
        // and four give 0.15.
        currentSpecialSpeedBonus = currentSpecialSpeedBonus + 0.05f * differentBuildingCount;
        AddProductionSpeedBonusFromBuildings(this, currentSpecialSpeedBonus);
    }
    protected override void BuildingSpecialProductionRefresh()
    {

    }
    protected override void BuildingSpecialProduce()
    {
        //减少冷却时间
        if (CommanderManager.instance.currentCommander.skillcurrentCount < CommanderManager.instance.currentCommander.skillMaxCount)
        {
            // This applies only while skillcurrentCount is below skillMaxCount. The label shows
            // the amount taken off, such as -5s with the default value.
            CommanderManager.instance.currentCommander.skillCurrentCoolDown = CommanderManager.instance.currentCommander.skillCurrentCoolDown - coolDownReduce;
            ProduceNumberController.instance.SpawnProduceText("-" + coolDownReduce.ToString() + "s", this.transform.position);
        }
    }
}

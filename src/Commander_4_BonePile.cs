/*
 * Each production spawns two enemy units from UnitManager.instance.hand near the building.
 */
using UnityEngine;
using TMPro;

public class Commander_4_BonePile : Building
{
    protected override void BuildingSpecialUpdate()
    {

    }
    protected override void BuildingSpecialProductionRefresh()
    {

    }
    protected override void BuildingSpecialProduce()
    {
        //额外召唤两个亡灵大军小兵
        Vector3 spawnPos = this.transform.position + Vector3.right * Random.Range(0.4f, 0.5f) + Vector3.up * Random.Range(-0.3f, 0.3f);
        // Each spawn point is 0.4 to 0.5 to the right of the building and up to 0.3 above or below
        // it, drawn separately for each unit.
        UnitManager.instance.SpawnEnemyUnit(UnitManager.instance.hand, spawnPos);

        Vector3 spawnPos2 = this.transform.position + Vector3.right * Random.Range(0.4f, 0.5f) + Vector3.up * Random.Range(-0.3f, 0.3f);
        UnitManager.instance.SpawnEnemyUnit(UnitManager.instance.hand, spawnPos2);

    }
}

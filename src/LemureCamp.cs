/*
 * Sacrifice makes a unit from souls. Surge adds souls scaled by how many buildings share this
 * building's nameKey. Awake enables both actions.
 */
using UnityEngine;

public class LemureCamp : Building
{
    public int addSoulSameBuilding;

    protected override void BuildingSpecialAwake() // 都可以
    {
        canSacrifice = true;
        canSurge = true;
    }

    protected override void BuildingSpecialSacrifice() // 献祭灌魂兵
    {
        SacrificeSoulToUnit();
    }

    protected override void BuildingSpecialSurge() // 灌入本类型建筑数量魂
    {
        int buildingTypeCount = 0;
        foreach (Building building in buildingManager.buildingList)
        {
            // The count includes this building. Example: three buildings with the same nameKey and
            // addSoulSameBuilding 2 add 6 souls.
            if (building.nameKey == this.nameKey)
            {
                buildingTypeCount++;
            }
        }
        AddSoul(buildingTypeCount * addSoulSameBuilding);
    }
}

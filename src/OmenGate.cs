/*
 * Surge triggers the surge of the building on its left, if there is one, and takes no action of
 * its own.
 */
using UnityEngine;

public class OmenGate : Building
{
    protected override void BuildingSpecialSacrifice()
    {

    }

    protected override void BuildingSpecialSurge() // 聚集左侧建筑
    {
        Building b = GetLeftBuilding();
        if (b != null)
        {
            b.Surge();
        }
    }
}

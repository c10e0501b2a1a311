/*
 * When production speed bonuses are recalculated, sets currentDecreasePercent from the number of
 * adjacent buildings. Its other hooks are empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class Commander_5_Fertilizer : Building
{
    public float basicDecreasePercent;
    public float addIncreasePercent;
    public float currentDecreasePercent;
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        List<Building> adjacentBuildings = GetAdjacentBuildings();
        
        // For example, a basic value of 0.1, an increase of 0.05 and three adjacent buildings give
        // 0.1 + 0.05 × 3 = 0.25.
        currentDecreasePercent = basicDecreasePercent + addIncreasePercent * adjacentBuildings.Count;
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
    }
}

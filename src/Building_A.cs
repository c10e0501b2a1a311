/*
 * Building variant that overrides each special hook shown here with an empty body, so production,
 * battle cry, update, refresh and sell add nothing of their own.
 */
using UnityEngine;

public class Building_A : Building
{
    protected override void BuildingSpecialProductionSpeedBonus() { }
    protected override void BuildingSpecialBattleCry() { }
    
    protected override void BuildingSpecialUpdate() { }
    
    protected override void BuildingSpecialProductionRefresh() { }
    protected override void BuildingSpecialProduce() { }

    protected override void BuildingSpecialSell() { }
}

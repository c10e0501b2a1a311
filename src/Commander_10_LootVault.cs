/*
 * Building whose special hooks shown here are all empty, so it adds no special behaviour of its
 * own.
 */
using UnityEngine;

public class Commander_10_LootVault : Building
{
    protected override void BuildingSpecialProductionSpeedBonus() { }  
    protected override void BuildingSpecialBattleCry() { }
    protected override void BuildingSpecialUpdate() { }
    protected override void BuildingSpecialProductionRefresh() { }
    protected override void BuildingSpecialProduce() { }

    protected override void BuildingSpecialSell() { }
}

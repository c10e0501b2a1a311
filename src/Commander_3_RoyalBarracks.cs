/*
 * Each production calls SpawnUnit with null; the other hooks shown are empty.
 */
using UnityEngine;
using TMPro;

public class Commander_3_RoyalBarracks : Building
{
    protected override void BuildingSpecialUpdate()
    {

    }
    protected override void BuildingSpecialProductionRefresh()
    {

    }
    protected override void BuildingSpecialProduce()
    {
        SpawnUnit(null);
    }
}

/*
 * Surge pays surgeGold. Selling makes the right neighbour siphon the left neighbour.
 */
using UnityEngine;

public class SoulConduit : Building
{
    public int surgeGold;

    protected override void BuildingSpecialStart()
    {

    }

    protected override void BuildingSpecialSacrifice()
    {

    }

    protected override void BuildingSpecialSurge() // 聚集
    {
        GoldManager.Instance.AddGold(surgeGold);
        ProduceNumberController.instance.SpawnProduceGoldNumber(surgeGold, transform.position);
    }

    protected override void BuildingSpecialSell()
    {
        Building leftBuilding = GetLeftBuilding();
        Building rightBuilding = GetRightBuilding();
        // Both neighbours are required; if either is missing, selling has no effect.
        if (leftBuilding != null && rightBuilding != null)
        {
            rightBuilding.Siphon(leftBuilding);
        }
    }
}

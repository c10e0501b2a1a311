/*
 * Produces gold. The speed bonus grows with each building of type 2. Each refresh totals the extra
 * gold from enabled Barns in a 4×4 box and writes the production text. Production pays the basic
 * amount plus the additionalGold cached by the last refresh.
 */
using UnityEngine;

public class Commander_6_Temple : Building
{
    private int additionalGold;
    public int basicGoldProduction;
    public float speedReducePerSameBuilding;
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int sameCount = 0;
        foreach (var building in buildingManager.buildingList)
        {
            if (building.CheckBuildingType(2))
            {
                sameCount ++;
            }
        }

        if (sameCount != 0)
        {
            // A fixed 0.05 per matching building, counting this one if it matches, so three
            // matches give +0.15.
            AddProductionSpeedBonusFromBuildings(this,0.05f * sameCount);
        }
    }

    protected override void BuildingSpecialProductionRefresh()
    {
        // Resetting before summing makes each refresh reflect only the barns found now. The box is
        // centred on this building.
        additionalGold = 0;
        Collider2D[] nearby = Physics2D.OverlapBoxAll(transform.position, new Vector2(4f, 4f), 0);
        foreach (Collider2D collider in nearby)
        {
            Barn barn = collider.GetComponent<Barn>();
            if (barn != null && barn.buildingState == BuildingState.Enable)
            {
                additionalGold += barn.additionGold;
            }
        }
        productionText = (basicGoldProduction + additionalGold) + "<sprite=0>";
    }

    protected override void BuildingSpecialProduce()
    {
        GoldManager.Instance.AddGold(basicGoldProduction + additionalGold);
        ProduceNumberController.instance.SpawnProduceGoldNumber(basicGoldProduction + additionalGold,transform.position);
    }
}

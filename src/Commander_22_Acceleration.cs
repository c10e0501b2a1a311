/*
 * Its battle cry counts buildings whose nameKey is BuildingName_161 and sets the real produce
 * speed of every overdriven building to its basic speed times 2 plus 0.2 per counted building.
 */
using UnityEngine;

public class Commander_22_Acceleration : Building
{
    protected override void BuildingSpecialAwake()
    {
    }

    protected override void BuildingSpecialProduce()
    {
    }

    protected override void BuildingSpecialBattleCry()
    {
        int num = 0;
        foreach (Building building in buildingManager.buildingList)
        {
            if (building.nameKey == "BuildingName_161")
            {
                num++;
            }
        }

        Debug.Log(num);

        foreach (Building building in buildingManager.buildingList)
        {
            if (building.isOverdrive)
            {
                // With three counted buildings a basic speed of 1 becomes 2.6. The result is set
                // from the basic speed, so repeated battle cries do not compound.
                building.realProduceSpeed = building.basicProduceSpeed * (2f + 0.2f * num);
            }
        }
    }

    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }

    void SellEffect()
    {
    }
}

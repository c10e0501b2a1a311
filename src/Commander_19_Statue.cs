/*
 * Surge takes the building with the highest lineX among those GetBuildingsInLine returns, raises
 * its soul limit by addLimit and refreshes its soul text. Sacrifice drains soul in multiples of
 * the cost.
 */
using UnityEngine;
using System.Collections.Generic;

public class Commander_19_Statue : Building
{
    public int addLimit;

    protected override void BuildingSpecialSacrifice()
    {
        if (this.costSoul != 0)
        {
            while (this.currentSoul >= this.costSoul)
            {
                this.currentSoul -= this.costSoul;
            }
        }
    }

    protected override void BuildingSpecialSurge()
    {
        List<Building> buildingsInRow = GetBuildingsInLine();

        // A null result is logged and the surge stops there.
        if (buildingsInRow == null)
        {
            Debug.Log("空的");
            return;
        }

        // The search starts from the first entry, and the strict comparison means a tie keeps the
        // earlier building in list order.
        Building rightmostBuilding = buildingsInRow[0];

        foreach (Building building in buildingsInRow)
        {
            if (building.currentCell.lineX > rightmostBuilding.currentCell.lineX)
            {
                rightmostBuilding = building;
            }
        }

        rightmostBuilding.soulLimit += addLimit;
        rightmostBuilding.UpdateSoulText();
    }

    protected override void BuildingSpecialSell()
    {
    }
}

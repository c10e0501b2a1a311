/*
 * Surge adds souls to the rightmost building in its own line. Under relic 114, the amount grows
 * for each SoulLode in that line.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoulLode : Building
{
    public int addSoul;

    protected override void BuildingSpecialSacrifice() // 献祭
    {

    }

    protected override void BuildingSpecialSurge() // 聚集最右灌魂
    {
        // An empty list is not caught here, so buildingsInLine[0] needs at least one entry.
        List<Building> buildingsInLine = GetBuildingsInLine();
        if (buildingsInLine == null)
        {
            Debug.Log("空的");
            return;
        }

        Building rightmostBuilding = buildingsInLine[0];

        //遍历所在line的building，找到最右的building
        int addSouls = addSoul;

        // The count includes this building. Example: addSoul 10 with two SoulLodes in the line
        // gives 18.
        if (relicManager.CheckRelicActive(114))
        {
            foreach (Building lineBuilding in buildingsInLine)
            {
                if (lineBuilding.GetComponent<SoulLode>())
                {
                    addSouls += 4;
                }
            }
        }
        foreach (Building lineBuilding in buildingsInLine)
        {
            // Picks the largest lineX, starting from the first entry; on a tie, the earlier
            // building is kept.
            if (lineBuilding.currentCell.lineX > rightmostBuilding.currentCell.lineX)
            {
                rightmostBuilding = lineBuilding;
            }
        }
        rightmostBuilding.AddSoul(addSouls);
    }
}

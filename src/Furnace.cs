/*
 * Converts stored souls into gold on sacrifice, and on surge siphons every other building in its
 * line.
 */
using System.Collections.Generic;
using UnityEngine;

public class Furnace : Building
{
    public int sacriGetGold;
    /// <summary>
    /// Reset at the start of each sacrifice, so it only holds the total from the latest one.
    /// </summary>
    int totalGold;

    protected override void BuildingSpecialSacrifice() // 献祭产金
    {
        totalGold = 0;
        // Spends whole costSoul chunks until less than one chunk remains. Example: 25 soul,
        // costSoul 10 and sacriGetGold 3 run two rounds, leave 5 soul and give 6 gold.
        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
            totalGold += sacriGetGold;
        }
        // AddGold runs even when the total is 0; only the floating number is skipped in that case.
        GoldManager.Instance.AddGold(totalGold);

        if (totalGold > 0)
        {
            ProduceNumberController.instance.SpawnProduceGoldNumber(totalGold, transform.position);
        }
    }

    protected override void BuildingSpecialSurge() // 行行聚集
    {
        List<Building> buildingsInLine = GetBuildingsInLine();
        buildingsInLine.Remove(this);
        if (buildingsInLine.Count == 0)
        {
            return;
        }
        else
        {
            foreach (Building building in buildingsInLine)
            {
                // 确保不会对已经删除或不存在的建筑调用
                if (building != null)
                {
                    Siphon(building);
                }
            }
        }
    }
}

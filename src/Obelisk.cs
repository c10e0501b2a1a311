/*
 * Sacrifice spends souls in costSoul chunks and opens one cell per chunk. Surge siphons every
 * other building in its line.
 */
using System.Collections.Generic;
using UnityEngine;

public class Obelisk : Building
{
    protected override void BuildingSpecialSacrifice() // 献祭增加地块
    {
        // Refreshes openedCellCount so the first comparison uses current figures.
        CellManager.Instance.CalculateCellCount();
        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
            // Both branches open a cell; the comparison only selects which text key is shown, with
            // the _0 key used once the open count has reached maxCellCount.
            if (CellManager.Instance.openedCellCount < CellManager.Instance.maxCellCount)
            {
                CellManager.Instance.OpenCells(1);
                ProduceNumberController.instance.SpawnProduceText(LanguageDynamic.CombineText("BuildingProduction_19"), transform.position);
            }
            else
            {
                CellManager.Instance.OpenCells(1);
                ProduceNumberController.instance.SpawnProduceText(LanguageDynamic.CombineText("BuildingProduction_19_0"), transform.position);

            }

        }
    }

    protected override void BuildingSpecialSurge() // 聚集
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

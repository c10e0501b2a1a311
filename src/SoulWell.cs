/*
 * Surge adds the same amount of souls to every non-null building in its line.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoulWell : Building
{
    public int addSoul;
    protected override void BuildingSpecialSacrifice() // 献祭
    {

    }

    protected override void BuildingSpecialSurge() // 立即聚集
    {
        int soulMany = addSoul;

        #region 列有空地+4
        // With relic 113, each empty open cell sharing this building's lineY adds 4 to what every
        // recipient gets. Example: addSoul 5 with two such cells gives 13 each.
        if (RelicManager.instance.CheckRelicActive(113))
        {
            foreach (Cell cell in CellManager.Instance.GetCellsByY(currentCell.lineY))
            {
                if (cell.isOpen && cell.currentCellBuilding == null)
                {
                    soulMany += 4;
                }
            }
        }
        #endregion

        List<Building> buildingsInLine = GetBuildingsInLine();

        //添加魂
        if (buildingsInLine == null)
        {
            Debug.Log("空的");
            return;
        }

        foreach (Building lineBuilding in buildingsInLine)
        {
            if (lineBuilding != null)
            {
                Debug.Log(lineBuilding.name);
                lineBuilding.AddSoul(soulMany);
            }
        }
    }
}

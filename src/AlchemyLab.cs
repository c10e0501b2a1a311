/*
 * Alchemy lab building that pays gold on each production and closes one cell in its own row when
 * it does. The gold is a base amount plus a bonus for each enabled Barn in a 4×4 box around it.
 * The refresh step resets that bonus, recomputes it and updates the display text. The produce step
 * pays whatever bonus the last refresh computed.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlchemyLab : Building
{
    /// <summary>
    /// Rebuilt by CheckCellsInLine on each production; holds the open, empty cells that share this
    /// building's lineX.
    /// </summary>
    List<Cell> openCellsInSameLine = new List<Cell>();
    private int additionalGold;
    public int basicGoldProduction;
    public Barn barnPrefab;

    protected override void BuildingSpecialProductionRefresh()
    {
        // Zeroed first because BarnCheck only adds to it; without the reset the bonus would grow
        // on every refresh.
        additionalGold = 0;
        BarnCheck();
        productionTextKey = (basicGoldProduction + additionalGold).ToString() + "<sprite=0>";
    }

    protected override void BuildingSpecialProduce()
    {
        CheckCellsInLine();
        // With no open empty cell in the row, nothing is closed and no gold is paid.
        if (openCellsInSameLine.Count == 0) 
        {
            return;
        }
        if (RelicManager.instance.CheckRelicActive(37))
        {
            // Integer Random.Range excludes its upper bound, so this draws 1 to 99 and closes a
            // cell on 71 to 99, which is 29 of 99 draws; gold is paid either way.
            if(Random.Range(1,100) > 70)
            {
                CellManager.Instance.CloseCellsByLineX(1, currentCell.lineX);
            }
        }
        else
        {
            CellManager.Instance.CloseCellsByLineX(1, currentCell.lineX);
        }
        
        GoldManager.Instance.AddGold(basicGoldProduction + additionalGold,false);
        ProduceNumberController.instance.SpawnProduceGoldNumber(basicGoldProduction + additionalGold, this.transform.position);
    }

    public void BarnCheck()
    {
        // 获取包括自身和所有附近建筑的碰撞体
        Collider2D[] hitColliders = Physics2D.OverlapBoxAll(this.transform.position, new Vector2(4, 4), 0f);
        
        foreach (var col in hitColliders)
        {
            Barn barn = col.GetComponent<Barn>();
            if (barn != null && barn.buildingState == BuildingState.Enable)
            {
                // Each enabled Barn overlapping the box adds barnPrefab's additionGold to the
                // bonus.
                additionalGold += barnPrefab.additionGold;
            }
        }
    }

    void CheckCellsInLine()
    {
        openCellsInSameLine.Clear();
        foreach (Cell cell in CellManager.Instance.cells)
        {
            if (cell.lineX == currentCell.lineX && cell.isOpen == true && cell.currentCellBuilding == null)
            {
                openCellsInSameLine.Add(cell);
            }  
        }
    }
}

/*
 * Spawns units and gains speedBonusPerEmptyCell production speed per open, empty Cell within a 4×4
 * box, e.g. 0.1 and four cells give 0.4.
 */
using UnityEngine;

public class WizardTower : Building
{
    private float currentSpecialSpeedBonus = 0;
    public float speedBonusPerEmptyCell = 0;

    protected override void BuildingSpecialProduce()
    {
        SpawnUnit();
    }
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        // Reset so the bonus reflects only the current neighbourhood.
        currentSpecialSpeedBonus = 0;
        Collider2D[] adjacentCells = Physics2D.OverlapBoxAll(transform.position,new Vector2(4,4),0f);
        foreach(Collider2D cell in adjacentCells)
        {
            Cell cellComponent = cell.GetComponent<Cell>();
            if (cellComponent != null && cellComponent.isOpen&& cellComponent.currentCellBuilding == null)
            {
                currentSpecialSpeedBonus += speedBonusPerEmptyCell; // 找到空的开放格子
            }
        }
        AddProductionSpeedBonusFromBuildings(this,currentSpecialSpeedBonus);
    }


}

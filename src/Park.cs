/*
 * Produces gold from its surroundings: within a 4×4 box each enabled Barn adds the Barn prefab's
 * additionGold and each open, empty Cell adds goldPerEmptyCell.
 */
using UnityEngine;

public class Park : Building
{
    public Barn barnPrefab;
    public int goldPerEmptyCell;//每个可用的空地
    private int additionalGold;//额外获得的金币

    protected override void BuildingSpecialProductionRefresh()
    {
        additionalGold = 0;
        Collider2D[] adjacentBuildings = Physics2D.OverlapBoxAll(transform.position,new Vector2(4,4),0f);
        foreach(Collider2D building in adjacentBuildings)
        {
            
            if(building.GetComponent<Barn>() != null  && building.GetComponent<Barn>().buildingState == BuildingState.Enable)
            {
                // Uses the prefab's value, not the found barn's own additionGold.
                additionalGold += barnPrefab.additionGold;
            }
            Cell cellComponent = building.GetComponent<Cell>();
            // Example: two barns at 2 and three empty cells at 1 give 7 gold.
            if (cellComponent != null && cellComponent.isOpen&& cellComponent.currentCellBuilding == null)
            {
                additionalGold += goldPerEmptyCell; // 找到空的开放格子
            }
        }
        productionText = additionalGold.ToString() + "<sprite=0>";
    }
    /// <summary>
    /// Pays the total cached by the last refresh.
    /// </summary>
    protected override void BuildingSpecialProduce()
    {
        GoldManager.Instance.AddGold(additionalGold);
        ProduceNumberController.instance.SpawnProduceGoldNumber(additionalGold,transform.position);
    }
}

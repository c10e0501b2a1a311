/*
 * Produces gold each cycle: its basic amount plus the additionGold of every enabled Barn within a
 * 4×4 box around it.
 */
using UnityEngine;

public class House : Building
{
    public int basicGoldProduction;//基础金币产能
    private int additionalGold;//额外获得的金币

    /// <summary>
    /// Scans for Barns and caches their total in additionalGold; BuildingSpecialProduce pays
    /// whatever the last refresh found.
    /// </summary>
    protected override void BuildingSpecialProductionRefresh()
    {
        additionalGold = 0;
        Collider2D[] adjacentBuildings = Physics2D.OverlapBoxAll(transform.position,new Vector2(4,4),0f);
        foreach(Collider2D building in adjacentBuildings)
        {
            
            if(building.GetComponent<Barn>() != null  && building.GetComponent<Barn>().buildingState == BuildingState.Enable)
            {
                additionalGold += building.GetComponent<Barn>().additionGold;
            }
        }
        int totalGold = basicGoldProduction + additionalGold;
        // Shown as the total followed by the gold sprite tag.
        productionText = totalGold.ToString() + "<sprite=0>";
    }
    protected override void BuildingSpecialProduce()
    {
        GoldManager.Instance.AddGold(basicGoldProduction + additionalGold);
        ProduceNumberController.instance.SpawnProduceGoldNumber((basicGoldProduction + additionalGold),transform.position);
    }
}

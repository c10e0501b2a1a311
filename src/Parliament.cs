/*
 * Produces gold only from enabled Barns within a 4×4 box, each worth the Barn prefab's
 * additionGold; with relic 36 it also gains a flat production speed bonus of 1.
 */
using UnityEngine;

public class Parliament : Building
{
    public Barn barnPrefab;
    private int additionalGold;//额外获得的金币

    protected override void BuildingSpecialProductionRefresh()
    {
        // Reset first so each refresh recounts from zero; BuildingSpecialProduce pays this cached
        // sum.
        additionalGold = 0;
        Collider2D[] adjacentBuildings = Physics2D.OverlapBoxAll(transform.position,new Vector2(4,4),0f);
        foreach(Collider2D building in adjacentBuildings)
        {
            
            if(building.GetComponent<Barn>() != null && building.GetComponent<Barn>().buildingState == BuildingState.Enable)
            {
                additionalGold += barnPrefab.additionGold;
            }
        }
        productionText = additionalGold.ToString() + "<sprite=0>";
    }
    protected override void BuildingSpecialProduce()
    {
        GoldManager.Instance.AddGold(additionalGold);
        ProduceNumberController.instance.SpawnProduceGoldNumber(additionalGold,transform.position);
    }

    protected override void BuildingSpecialProductionSpeedBonus()
    {
        if(RelicManager.instance.CheckRelicActive(36))//市政厅增速遗物
        {
            float bonus = 1;
            AddProductionSpeedBonusFromBuildings(this,bonus);
        }
    }
}

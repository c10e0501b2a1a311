/*
 * Barracks building that spawns halberdiers when a Workshop is in its column and soldiers
 * otherwise. It also speeds up with the number of barracks in play.
 */
using UnityEngine;

public class Barracks : Building
{
    public Unit soldier;
    public Unit Halberd;
    /// <summary>
    /// Recomputed from scratch each time the speed bonus is calculated.
    /// </summary>
    float currentSpecialSpeedBonus;
    
    protected override void BuildingSpecialProductionRefresh()
    {
        if (CheckWorkShop())
        {
            productionTextKey = "长戟兵";
        }
        else
        {
            productionTextKey = "步兵";
        }
    }

    protected override void BuildingSpecialProductionSpeedBonus()
    {
        currentSpecialSpeedBonus = 0f;
        // Counts every Barracks in buildingList, this one included, so with three barracks each
        // one gets 0.15.
        foreach(Building building in BuildingManager.instance.buildingList)
        {
            if (building.GetComponent<Barracks>() != null)
            {
                currentSpecialSpeedBonus += 0.05f;
            }
        }
       
        AddProductionSpeedBonusFromBuildings(this, currentSpecialSpeedBonus);
    }

    protected override void BuildingSpecialProduce()
    {
        if (CheckWorkShop())
        {
            unitPrefab = Halberd;
        }
        else
        {
            unitPrefab = soldier;
        }
        SpawnUnit();
    }
    
    bool CheckWorkShop()
    {
        // Same 1-wide, 30-tall column check as ArcherCamp; it returns true at the first Workshop
        // found.
        Collider2D[] hitColliders = Physics2D.OverlapBoxAll(this.transform.position, new Vector2(1, 30), 0f);
        
        foreach (var col in hitColliders)
        {
            Workshop workshop = col.GetComponent<Workshop>();
            if (workshop != null)
            {
                return true;
            }
        }
        return false;
    }
    
}

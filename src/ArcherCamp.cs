/*
 * Archer camp building that spawns crossbowmen when a Workshop collider lies in a 1-wide, 30-tall
 * box centred on it, and archers otherwise; the same check picks the label shown on refresh.
 */
using UnityEngine;

public class ArcherCamp : Building
{
   public Unit archer;
   public Unit crossbow;


   protected override void BuildingSpecialProductionRefresh()
   {
      if (CheckWorkShop())
      {
         productionTextKey = "弩手";
      }
      else
      {
         productionTextKey = "弓手";
      }
   }

   protected override void BuildingSpecialProduce()
   {
      if (CheckWorkShop())
      {
         unitPrefab = crossbow;
      }
      else
      {
         unitPrefab = archer;
      }
      
      SpawnUnit();
   }

   bool CheckWorkShop()
   {
      // The tall thin box finds workshops in the same column, and the loop returns at the first
      // one found.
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

   protected override void BuildingSpecialProductionSpeedBonus()
   {
      int adjacentBuildingNum = CalculateAdjacentBuildingsByType(BuildingType.Rune);
      if (adjacentBuildingNum != 0)
      {
         // Any number of adjacent Rune buildings gives the same flat 0.6 bonus.
         AddProductionSpeedBonusFromBuildings(this, 1f * 0.6f);
      }
   }
}

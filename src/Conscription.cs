/*
 * Spawns halberdiers when a Workshop lies in a narrow vertical column through this building, and
 * soldiers otherwise. Each refresh picks the matching text key.
 */
using UnityEngine;

public class Conscription : Building
{
   public Unit soldier;
   public Unit Halberd;


   protected override void BuildingSpecialProductionRefresh()
   {
      if (CheckWorkShop())
      {
         productionTextKey = "长矛兵";
      }
      else
      {
         productionTextKey = "步兵";
      }
   }

   public void Spawn()
   {
      if (CheckWorkShop())
      {
         // The prefab is swapped before SpawnUnit so the spawn uses the chosen unit type.
         unitPrefab = Halberd;
      }
      else
      {
         unitPrefab = soldier;
      }
      SpawnUnit();
   }

   private bool CheckWorkShop()
   {
      // The box is 1 unit wide and 30 tall, centred on this building. Any Workshop collider inside
      // it counts, whatever that building's state.
      Collider2D[] nearby = Physics2D.OverlapBoxAll(transform.position, new Vector2(1f, 30f), 0);
      foreach (Collider2D collider in nearby)
      {
         Workshop workshop = collider.GetComponent<Workshop>();
         if (workshop != null)
         {
            return true;
         }
      }

      return false;
   }
}

/*
 * Every special hook is overridden with an empty body. The decreasePercent and increasePercent
 * fields are set in the inspector.
 */
using UnityEngine;

public class Commander_6_Castle : Building
{
   public float decreasePercent;
   public float increasePercent;
   protected override void BuildingSpecialBattleCry()
   {
      
   }

   protected override void BuildingSpecialUpdate()
   {
      
   }

   protected override void BuildingSpecialProductionRefresh()
   {
      
   }

   protected override void BuildingSpecialProduce()
   {
      
   }
}

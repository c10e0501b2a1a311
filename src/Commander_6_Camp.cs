/*
 * Produces units, with a speed bonus that grows with the enemy unit count. For example, 4 enemies
 * at 0.05 each give +0.2.
 */
using UnityEngine;

public class Commander_6_Camp : Building
{
   public float speedBonusPerEnemy;
   protected override void BuildingSpecialProductionSpeedBonus()
   {
      int enemyCount = UnitManager.instance.enemyUnitList.Count;
      AddProductionSpeedBonusFromBuildings(this,enemyCount * speedBonusPerEnemy);
   }

   protected override void BuildingSpecialProduce()
   {
      SpawnUnit();
   }
}

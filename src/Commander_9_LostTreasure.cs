/*
 * On purchase, resets the shop's commander-9 treasure chance to its basic value and grants a
 * random amount of gold with blockTreasure set. Its other hooks are empty.
 */
using UnityEngine;

public class Commander_9_LostTreasure : Building
{
   protected override void BuildingSpecialProductionSpeedBonus()
   {
   }

   protected override void BuildingSpecialBattleCry()
   {
       int addGold = 0;
       // Integer Random.Range excludes the maximum, so the gold ranges from 10 to 499.
       addGold = Random.Range(10, 500);
       CardShopManager.instance.commander_9_treasureChance_current =
           CardShopManager.instance.commander_9_treasureChance_basic;
       GoldManager.Instance.AddGold(addGold, blockTreasure: true);
       ProduceNumberController.instance.SpawnProduceGoldNumber(addGold, transform.position);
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

   protected override void BuildingSpecialSell()
   {
   }
}

/*
 * On purchase, resets the shop's commander-9 treasure chance to its basic value and grants addGold
 * with blockTreasure set, showing the amount as a floating number. Its other hooks are empty.
 */
using UnityEngine;

public class Commander_9_LegendTreasure : Building
{
    public int addGold;
    protected override void BuildingSpecialProductionSpeedBonus()
    {
    }

    protected override void BuildingSpecialBattleCry()
    {
        CardShopManager.instance.commander_9_treasureChance_current =
            CardShopManager.instance.commander_9_treasureChance_basic;
        GoldManager.Instance.AddGold(addGold, blockTreasure: true);
        ProduceNumberController.instance.SpawnProduceGoldNumber(addGold,transform.position);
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

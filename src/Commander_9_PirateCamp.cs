/*
 * Produces units. On purchase its cost drops by 10 for each pirate camp counted before, clamped at
 * 0. The shared pirate counter then rises, and the sell price is taken from the reduced cost.
 */
using UnityEngine;

public class Commander_9_PirateCamp : Building
{
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        
    }

    protected override void BuildingSpecialBattleCry()
    {
        int pirateNum = CardShopManager.instance.commander_9_pirateCount;
        // For example, with 3 earlier camps a cost of 100 becomes 70. With 12 earlier camps it
        // becomes −20 and is clamped to 0.
        goldCost -= (pirateNum * 10);
        if (goldCost < 0)
        {
            goldCost = 0;
        }
        CardShopManager.instance.commander_9_pirateCount +=1;
        // With relic 47, rare 2 or lower sells for half the cost; otherwise the price is a tenth.
        // Integer division applies, so a cost of 75 gives 37 or 7.
        if (relicManager.CheckRelicActive(47))
        {
            if (rare <= 2)
            {
                sellPrice = goldCost / 2;
            }
            else
            {
                sellPrice = goldCost / 10;
            }
        }
        else
        {
            sellPrice =  goldCost / 10;
        }
        sellPriceText.text = "+" + sellPrice + "<sprite=0>";
    }

    protected override void BuildingSpecialUpdate()
    {
        
    }

    protected override void BuildingSpecialProductionRefresh()
    {
        
    }

    protected override void BuildingSpecialProduce()
    {
        SpawnUnit();
    }

    protected override void BuildingSpecialSell()
    {
       
    }
}

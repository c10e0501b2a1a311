/*
 * Counts its own productions. When sold, it turns that count into free card shop refreshes and
 * sets the refresh cost to 0.
 */
using UnityEngine;

public class Commander_9_ChartRoom : Building
{
    
    private int count;

    private bool firstSell;
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        
    }

    protected override void BuildingSpecialBattleCry()
    {
        firstSell = true;
    }

    protected override void BuildingSpecialUpdate()
    {
        
    }

    protected override void BuildingSpecialProductionRefresh()
    {
        
    }

    protected override void BuildingSpecialProduce()
    {
        // The running count is also written into the description, so the stored refreshes are
        // visible.
        count += 1;
        ProduceNumberController.instance.SpawnProduceText(LanguageDynamic.CombineText("BuildingProduction_118"),transform.position);
        specialDescText = LanguageDynamic.CombineText("BuildingSpecialDesc_118_0",count);
    }

    protected override void BuildingSpecialSell()
    {
        CardShopManager cardShop = CardShopManager.instance;
        
        if (count > 0)
        {
            // One extra free refresh is granted only when the refresh is already free, no free
            // refreshes are banked and firstSell is false. The battle cry sets firstSell to true,
            // so this case needs that hook not to have run. For example, a count of 3 adds 3
            // refreshes.
            if (cardShop.currentRefreshCost == 0 && cardShop.freeRefreshCount == 0 && firstSell == false)
            {
                cardShop.freeRefreshCount += 1;
                firstSell = true;
            }
            cardShop.freeRefreshCount += count;
            cardShop.currentRefreshCost = 0;
            cardShop.UpdateRefreshButton();
        }
    }

}

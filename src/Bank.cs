/*
 * Bank building that adds a fixed deposit plus a bonus for enabled Barns to a running total on
 * each production, and pays that total out when sold. Refresh recomputes the barn bonus from a 4×4
 * box, and produce and the texts use the value from the last refresh.
 */
using UnityEngine;

public class Bank : Building
{
    [HideInInspector]public int totalDeposit;
    public int produceDeposit = 20;
    private int additionalGold;

    protected override void BuildingSpecialAwake()
    {
       productionText = LanguageDynamic.CombineText("BuildingProduction_2_0",produceDeposit + additionalGold);
    }

    protected override void BuildingSpecialProductionRefresh()
    {
        // Reset before summing so that repeated refreshes don't stack the bonus.
        additionalGold = 0;
        
        // 获取包括自身和所有附近建筑的碰撞体
        Collider2D[] hitColliders = Physics2D.OverlapBoxAll(this.transform.position, new Vector2(4, 4), 0f);
        
        foreach (var col in hitColliders)
        {
            Barn barn = col.GetComponent<Barn>();
            if (barn != null && barn.buildingState == BuildingState.Enable)
            {
                additionalGold += barn.additionGold;
            }
        }
        productionText = LanguageDynamic.CombineText("BuildingProduction_2_0",produceDeposit + additionalGold);
    }

    protected override void BuildingSpecialProduce()
    {
        // For example, produceDeposit 20 with one enabled Barn of additionGold 5 adds 25 per
        // cycle, so three cycles give 75.
        totalDeposit += produceDeposit + additionalGold;
        string produceText = LanguageDynamic.CombineText("BuildingProduction_2_0",produceDeposit + additionalGold);
        ProduceNumberController.instance.SpawnProduceText(produceText, this.transform.position);
        specialDescText = LanguageDynamic.CombineText("BuildingSpecialDesc_2_0") + totalDeposit.ToString() + "<sprite=0>";
        // Shows the full sale value: the base sellPrice plus everything deposited.
        sellPriceText.text = "+" + (sellPrice + totalDeposit).ToString() + "<sprite=0>";
    }

    protected override void BuildingSpecialSell()
    {
        // Only the deposit is added here.
        GoldManager.Instance.AddGold(totalDeposit,true);
    }
}

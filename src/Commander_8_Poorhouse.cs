/*
 * Produces gold the way the temple does. Each refresh sums additionGold from enabled Barns in a
 * 4×4 box and updates the text, and production pays the basic amount plus that cached sum. Its
 * speed drops as the player's gold grows.
 */
using UnityEngine;

public class Commander_8_Poorhouse : Building
{
    private int additionalGold;
    public int basicGoldProduction;
    public float speedReducePer100Gold;
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int goldHundreds = 0;
        // Integer division drops the remainder. For example, 250 gold gives 2 hundreds, so at 0.05
        // per hundred the bonus is −0.1.
        goldHundreds = GoldManager.Instance.currentGold / 100;
        AddProductionSpeedBonusFromBuildings(this,-goldHundreds * speedReducePer100Gold);
    }

    protected override void BuildingSpecialProductionRefresh()
    {
        additionalGold = 0;
        Collider2D[] nearby = Physics2D.OverlapBoxAll(transform.position, new Vector2(4f, 4f), 0);
        foreach (Collider2D collider in nearby)
        {
            Barn barn = collider.GetComponent<Barn>();
            if (barn != null && barn.buildingState == BuildingState.Enable)
            {
                additionalGold += barn.additionGold;
            }
        }
        productionText = (basicGoldProduction + additionalGold) + "<sprite=0>";
    }

    protected override void BuildingSpecialProduce()
    {
        GoldManager.Instance.AddGold(basicGoldProduction + additionalGold);
        ProduceNumberController.instance.SpawnProduceGoldNumber(basicGoldProduction + additionalGold,transform.position);
    }
}

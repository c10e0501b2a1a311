/*
 * Trades gold for more gold. Each affordable production pays currentInputCost, returns
 * currentOutput gold and then raises currentOutput by 1, whatever inputCostType is. For example, a
 * cost of 10 with output 8 nets -2, then -1, then 0.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class Commander_30_Hotel : Building
{
    [HideInInspector]
    public int currentOutput;
    public int basicOutput;

    protected override void BuildingSpecialAwake()
    {
        currentOutput = basicOutput;
    }
    protected override void BuildingSpecialProduce()
    {
        //产出改为进货价格
        if (GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost);
            GoldManager.Instance.AddGold(currentOutput);
            ProduceNumberController.instance.SpawnProduceGoldNumber(currentOutput, this.transform.position);
            currentOutput = currentOutput + 1;

            this.specialDescText = LanguageDynamic.CombineText("BuildingCardDesc_191_0", currentOutput);
        }
    }
    protected override void BuildingSpecialInputCostBonus()
    {
        // Keeps the description in step with currentOutput whenever the input-cost bonus is
        // recalculated.
        this.specialDescText = LanguageDynamic.CombineText("BuildingCardDesc_191_0", currentOutput);
    }
    protected override void BuildingSpecialBattleCry()
    {

    }
    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }
    private void SellEffect()
    {

    }
}

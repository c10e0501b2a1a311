/*
 * Buys parts with gold. Every production that can afford currentInputCost gold adds currentOutput
 * parts, whatever inputCostType is, and then raises currentOutput by 1. The description is
 * refreshed on production and during the input-cost bonus pass.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class Commander_30_Airport : Building
{
    /// <summary>
    /// Set from basicOutput on awake and raised by one per production, so basicOutput 5 yields 5,
    /// 6, 7 and so on.
    /// </summary>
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
            PartsManager.instance.AddParts(currentOutput);

            string text = "<color=#28FFEF>+" + currentOutput.ToString() + "<sprite=7></color>";
            ProduceNumberController.instance.SpawnProduceText(text, this.transform.position);

            currentOutput = currentOutput + 1;
            this.specialDescText = LanguageDynamic.CombineText("BuildingCardDesc_192_0", currentOutput);
        }
    }
    protected override void BuildingSpecialInputCostBonus()
    {
        // Keeps the description showing currentOutput whenever the input-cost bonus is
        // recalculated.
        this.specialDescText = LanguageDynamic.CombineText("BuildingCardDesc_192_0", currentOutput);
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

/*
 * Turns parts into parts cap: each cycle that can pay currentInputCost parts raises the cap by
 * ProduceLimit. With relic 134, the cost-bonus hook swaps its description keys and text.
 */
using UnityEngine;

public class ScrapHeap : Building
{
    public int ProduceLimit;
    protected override void BuildingSpecialAwake()
    {

    }

    protected override void BuildingSpecialInputCostBonus()
    {
        if (relicManager.CheckRelicActive(134))
        {
            cardDescKey = "BuildingCardDesc_77_0";
            specialDescKey = "BuildingCardDesc_77_0";
            // The text is rebuilt from the new key, so the displayed description follows the swap.
            specialDescText = LanguageDynamic.CombineText(cardDescKey);
        }
    }

    protected override void BuildingSpecialProduce()
    {
        if (PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost);
            PartsManager.instance.AddPartsLimit(ProduceLimit);
        }
    }
}

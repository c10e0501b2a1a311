/*
 * Turns a parts payment into produceGold gold and raises its own explodeRate by 1 each time. It
 * then rewrites the description with its rate plus the shared buildingManager rate. A gold payment
 * only removes the gold.
 */
using UnityEngine;
using TMPro;

public class Commander_29_Mine : Building
{
    public int produceGold;
    protected override void BuildingSpecialAwake()
    {

    }
    protected override void BuildingSpecialProduce()
    {
        if (inputCostType == 1 && GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost);
        }
        if (inputCostType == 2 && PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost);
            GoldManager.Instance.AddGold(produceGold);
            ProduceNumberController.instance.SpawnProduceGoldNumber(produceGold, this.transform.position);

            // No cap is applied here: starting from 0, the rate is 3 after three productions and
            // is shown as 3 plus the shared rate.
            this.explodeRate = this.explodeRate + 1;
            this.specialDescText = LanguageDynamic.CombineText("BuildingCardDesc_187") + "\n" + LanguageDynamic.CombineText("BuildingSpecialDesc_187", explodeRate + buildingManager.explodeRate);
        }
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

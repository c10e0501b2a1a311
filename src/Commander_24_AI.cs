/*
 * After the parts cost is paid, production grants basicProduce of one resource, chosen by the
 * first rule that matches: parts if 20 or fewer remain, gold if gold is 150 or less, parts if at
 * or below half the parts limit, a higher parts limit if parts are at 80 percent or within
 * basicProduce of the limit, and gold otherwise.
 */
using UnityEngine;

public class Commander_24_AI : Building
{
    public int basicProduce;

    protected override void BuildingSpecialAwake()
    {

    }

    protected override void BuildingSpecialProduce()
    {
        if (inputCostType == 1 && GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost, false);
        }

        if (inputCostType == 2 && PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost, false);
            
            // These checks run after the cost is subtracted, so they see the parts left over.
            if (PartsManager.instance.currentPartsAmount <= 20)
            {
                PartsManager.instance.AddParts(basicProduce, false);
                string text = "<color=#28FFEF>+" + basicProduce.ToString() + "<sprite=7></color>";
                ProduceNumberController.instance.SpawnProduceText(text, transform.position);
                // Each branch returns, so only one reward is given per production.
                return;
            }
            
            if (GoldManager.Instance.currentGold <= 150)
            {
                GoldManager.Instance.AddGold(basicProduce, false);
                ProduceNumberController.instance.SpawnProduceGoldNumber(basicProduce, transform.position);
                return;
            }
            
            if (PartsManager.instance.currentPartsAmount <= PartsManager.instance.currentPartsLimit / 2)
            {
                PartsManager.instance.AddParts(basicProduce, false);
                string text = "<color=#28FFEF>+" + basicProduce.ToString() + "<sprite=7></color>";
                ProduceNumberController.instance.SpawnProduceText(text, transform.position);
                return;
            }
            
            // Example: with limit 100, basicProduce 10 and gold 200, parts of 85 raise the limit
            // by 10, while parts of 60 fall through to gold because 40 is left free.
            if (PartsManager.instance.currentPartsAmount >= PartsManager.instance.currentPartsLimit * 0.8
                || PartsManager.instance.currentPartsLimit - PartsManager.instance.currentPartsAmount <= basicProduce
                )
            {
                PartsManager.instance.AddPartsLimit(basicProduce, false);
                string text = "<color=#85B6FF>+" + basicProduce.ToString() + "<sprite=8></color>";
                ProduceNumberController.instance.SpawnProduceText(text, transform.position);
                return;
            }
            
            GoldManager.Instance.AddGold(basicProduce, false);
            ProduceNumberController.instance.SpawnProduceGoldNumber(basicProduce, transform.position);
        }
    }

    protected override void BuildingSpecialBattleCry()
    {
    }

    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }

    void SellEffect()
    {
    }
}

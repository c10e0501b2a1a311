/*
 * Turns a gold payment into a random reward: one of three outcomes with equal odds, each worth 1
 * to 200, shown as a floating label at the building. A parts payment only removes the parts.
 */
using UnityEngine;
using TMPro;

public class Commander_27_Chemistry : Building
{
    protected override void BuildingSpecialAwake()
    {
    }
    protected override void BuildingSpecialProduce()
    {
        if (inputCostType == 1 && GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost);
            // Type 1 adds gold, type 2 adds parts and type 3 raises the parts limit. For example,
            // type 3 with produceAmount 50 lifts the limit by 50. Both ranges exclude their upper
            // bound, which is why the bounds are 4 and 201.
            var type = UnityEngine.Random.Range(1, 4);
            var produceAmount = UnityEngine.Random.Range(1, 201);
            if (type == 1)
            {
                GoldManager.Instance.AddGold(produceAmount);
                ProduceNumberController.instance.SpawnProduceGoldNumber(produceAmount, this.transform.position);
            }
            if (type == 2)
            {
                PartsManager.instance.AddParts(produceAmount);
                // This is a tinted rich-text label followed by a sprite tag. The limit branch
                // below uses a different tint and sprite index.
                string text = "<color=#28FFEF>+" + produceAmount.ToString() + "<sprite=7></color>";
                ProduceNumberController.instance.SpawnProduceText(text, this.transform.position);
            }
            if (type == 3)
            {
                PartsManager.instance.AddPartsLimit(produceAmount);
                string text = "<color=#85B6FF>+" + produceAmount.ToString() + "<sprite=8></color>";
                ProduceNumberController.instance.SpawnProduceText(text, this.transform.position);
            }
        }
        if (inputCostType == 2 && PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost);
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

/*
 * Turns a gold payment into a fixed addGold return. When the current commander has id 28 and is in
 * mode 3, the return raises the parts limit instead, with a matching label. Any other commander or
 * mode receives gold. A parts payment only removes the parts.
 */
using UnityEngine;
using TMPro;

public class Commander_28_Forge : Building
{
    public int addGold;
    protected override void BuildingSpecialAwake()
    {

    }
    protected override void BuildingSpecialProduce()
    {
        if (inputCostType == 1 && GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost);

            // The id check comes first, so the Commander_28 component is looked up only when that
            // commander is active.
            if (commanderManager.currentCommander.id == 28)
            {
                Commander_28 commander = commanderManager.currentCommander.GetComponent<Commander_28>();
                if (commander.mode == 3)
                {
                    // addGold is reused as the size of the limit increase, so a value of 20
                    // becomes +20 parts limit rather than +20 gold.
                    PartsManager.instance.AddPartsLimit(addGold);
                    string text = "<color=#85B6FF>+" + addGold.ToString() + "<sprite=8></color>";
                    ProduceNumberController.instance.SpawnProduceText(text, this.transform.position);
                }
                else
                {
                    GoldManager.Instance.AddGold(addGold);
                    ProduceNumberController.instance.SpawnProduceGoldNumber(addGold, this.transform.position);
                }
            }
            else
            {
                GoldManager.Instance.AddGold(addGold);
                ProduceNumberController.instance.SpawnProduceGoldNumber(addGold, this.transform.position);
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

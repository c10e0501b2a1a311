/*
 * Turns a parts payment into addParts parts with a floating label. It also joins the input-cost
 * bonus pass when the current commander has id 28 and is in mode 2. A gold payment only removes
 * the gold.
 */
using UnityEngine;
using TMPro;

public class Commander_28_Research : Building
{
    public int addParts;
    protected override void BuildingSpecialAwake()
    {

    }
    protected override void BuildingSpecialInputCostBonus()
    {
        if (commanderManager.currentCommander.id == 28)
        {
            Commander_28 commander = commanderManager.currentCommander.GetComponent<Commander_28>();
            if (commander.mode == 2)
            {
                // The negated mode2_bonus goes into this building's input-cost bonus, so a larger
                // mode2_bonus pushes the bonus further down. Each sale of a Commander_28_Core in
                // mode 2 raises mode2_bonus by 20% of its basic value.
                this.AddInputCostBonusFromBuildings(this, -commander.mode2_bonus);
            }
        }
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
            // The net gain per cycle is addParts minus currentInputCost, so a cost of 5 with
            // addParts 12 leaves 7.
            PartsManager.instance.AddParts(addParts);
            string text = "<color=#28FFEF>+" + addParts.ToString() + "<sprite=7></color>";
            ProduceNumberController.instance.SpawnProduceText(text, this.transform.position);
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

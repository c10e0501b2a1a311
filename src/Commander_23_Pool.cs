/*
 * Production spends the input cost from gold or parts depending on inputCostType. Only the parts
 * path, when affordable, spawns the nova prefab at this building, and sale and battle cry do
 * nothing.
 */
using UnityEngine;

public class Commander_23_Pool : Building
{
    public GameObject nova;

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


            
            // The nova appears at this building's position with no rotation.
            Instantiate(nova, this.transform.position, Quaternion.identity);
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

/*
 * Production only pays its input cost, in gold when inputCostType is 1 or in parts when it is 2.
 * The battle cry grants addGold with a floating number, and selling can add one more station to
 * the reward buildings.
 */
using UnityEngine;

public class Commander_22_Station : Building
{
    public int addGold;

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
        }
    }

    protected override void BuildingSpecialBattleCry()
    {
        GoldManager.Instance.AddGold(addGold, true);
        ProduceNumberController.instance.SpawnProduceGoldNumber(addGold, transform.position);
    }

    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }

    void SellEffect()
    {
        // Random.Range(0, 100) returns 0 to 99, so the values 50 to 99 give an even 50 percent
        // chance.
        if (Random.Range(0, 100) >= 50)
        {
            RewardCardManager.Instance.AddRewardBuilding(RewardCardManager.Instance.commander22_station, 1);
        }
    }
}

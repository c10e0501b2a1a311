/*
 * On a gold payment it picks a random other building in its column, adds parts equal to that
 * building's goldCost and makes it take damage equal to its current HP. A parts payment only
 * removes the parts.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;
using NavMeshPlus.Extensions;

public class Commander_30_Package : Building
{
    protected override void BuildingSpecialAwake()
    {

    }
    protected override void BuildingSpecialProduce()
    {
        if (inputCostType == 1 && GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost);
            //随机杀死队列里一个兵
            List<Building> randomBuildingList = GetBuildingsInColumn();
            // Removing itself keeps the building from choosing itself. If it is alone in the
            // column, nothing more happens after the gold is spent.
            randomBuildingList.Remove(this);
            if (randomBuildingList.Count > 0)
            {
                int buildingCount = randomBuildingList.Count;
                // The index runs from 0 to Count - 1, so three other buildings give 0, 1 or 2 with
                // equal odds.
                int randomNumber = UnityEngine.Random.Range(0, buildingCount);
                Building randomBuilding = randomBuildingList[randomNumber];
                if (randomBuilding != null)
                {
                    // The reward equals the chosen building's goldCost, so 30 gives +30 parts. The
                    // damage passed is the Unit's full currentHP.
                    int addParts = randomBuilding.goldCost;
                    PartsManager.instance.AddParts(addParts);
                    string text = "<color=#28FFEF>+" + addParts.ToString() + "<sprite=7></color>";
                    ProduceNumberController.instance.SpawnProduceText(text, this.transform.position);

                    //投降
                    randomBuilding.GetComponent<Unit>().TakeDamage(randomBuilding.GetComponent<Unit>().currentHP, true, true);
                }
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

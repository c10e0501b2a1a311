/*
 * Spends parts to extend the luggage phase managed by BuildingManager's luggageManager. Once that
 * phase is done, each payment adds addParts parts instead. A gold payment only removes the gold.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using NavMeshPlus.Extensions;

public class Commander_30_Luggage : Building
{
    public int addTime;
    public int addParts;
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
            //行李各种情况
            //招募兵还没结束
            if (!BuildingManager.instance.luggageManager.isluggageDone)
            {
                // While the phase is running, the shared lifetime grows by addTime and its text is
                // refreshed. If the luggage is still alive, every army unit flagged isLuggage also
                // gets addTime added to its own Luggage lifeTime, so the shared timer and the
                // units move together.
                BuildingManager.instance.luggageManager.luggageLifeTime += addTime;
                BuildingManager.instance.luggageManager.UpdateText();
                //如果招募兵还在
                if (BuildingManager.instance.luggageManager.isluggageAlive)
                {
                    foreach (var item in UnitManager.instance.armyUnitList)
                    {
                        if (item.isLuggage)
                        {
                            item.GetComponent<Luggage>().lifeTime = item.GetComponent<Luggage>().lifeTime + addTime;
                        }
                    }
                }
            }
            //已经招募完了
            else
            {
                // After the phase, this building acts as a plain parts producer, netting addParts
                // minus currentInputCost.
                PartsManager.instance.AddParts(addParts);
                string text = "<color=#28FFEF>+" + addParts.ToString() + "<sprite=7></color>";
                ProduceNumberController.instance.SpawnProduceText(text, this.transform.position);
            }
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

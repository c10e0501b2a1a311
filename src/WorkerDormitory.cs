/*
 * Each production spends currentInputCost from the parts limit, if enough remains, to pay 3 gold
 * per open, empty cell on the whole board. The input cost hook writes that projected amount into
 * the description. With relic 131 while overdriven, the input cost drops by 1.
 */
using UnityEngine;

public class WorkerDormitory : Building
{
    protected override void BuildingSpecialAwake()
    {

    }

    protected override void BuildingSpecialProduce()
    {
        // Without enough parts, the production does nothing.
        if(PartsManager.instance.currentPartsLimit >= currentInputCost)
        {
            PartsManager.instance.SubPartsLimit(currentInputCost,false);
            
            int totalCellRefundGold = 0;

            foreach (var cell in cellManager.cells)
            {
                if (cell.isOpen && cell.currentCellBuilding == null)
                {
                    totalCellRefundGold += 3; // 每个空地块返还3金币
                }

            }
            GoldManager.Instance.AddGold(totalCellRefundGold);
            ProduceNumberController.instance.SpawnProduceGoldNumber(totalCellRefundGold, transform.position);

        }
    }

    protected override void BuildingSpecialInputCostBonus()
    {
        if(relicManager.CheckRelicActive(131) && isOverdrive)
        {
            AddInputCostBonusFromBuildings(this,-1);
        }
        // Same count as production, e.g. four empty cells show 12.
        int totalCellRefundGold = 0;
        foreach (var cell in cellManager.cells)
        {
            if (cell.isOpen && cell.currentCellBuilding == null)
            {
                totalCellRefundGold += 3; // 每个空地块返还3金币
            }
        }
        specialDescText = LanguageDynamic.CombineText("BuildingCardDesc_70") + "(" + totalCellRefundGold.ToString() + "<sprite=0>)";
    }


}

/*
 * Each production opens one more cell, and the building gains 0.1 production speed per adjacent
 * Monument.
 */
using UnityEngine;

public class Monument : Building
{
    protected override void BuildingSpecialProduce()
    {
        // Recounts cells first so the comparison with maxCellCount uses current numbers.
        CellManager.Instance.CalculateCellCount();
        if(CellManager.Instance.openedCellCount < CellManager.Instance.maxCellCount)
        {
            CellManager.Instance.OpenCells(1);
            ProduceNumberController.instance.SpawnProduceText(LanguageDynamic.CombineText("BuildingProduction_19"),transform.position);
        }
        else
        {
            // Once all cells are open, relic 39 turns the production into 300 gold; without it
            // OpenCells(1) is still called and a different message is shown.
            if(RelicManager.instance.CheckRelicActive(39))
            {
                GoldManager.Instance.AddGold(300);
                ProduceNumberController.instance.SpawnProduceGoldNumber(300,transform.position);//生成金币
                return;
            }
            CellManager.Instance.OpenCells(1);
            ProduceNumberController.instance.SpawnProduceText(LanguageDynamic.CombineText("BuildingProduction_19_0"),transform.position);
        }

    }



    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int monumentNumber = CalculateAdjacentBuildingsByType(BuildingType.Monument);
        if(monumentNumber != 0)
        {
            AddProductionSpeedBonusFromBuildings(this,0.1f * monumentNumber);
        }
    }
}

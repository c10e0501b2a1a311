/*
 * Spends parts each cycle to spawn one unit, or three under overdrive, for the same cost.
 */
using UnityEngine;

public class WorkerCamp : Building
{
    protected override void BuildingSpecialAwake()
    {
        //根据productionCostType的值仅能输入1或者2。
        //1为金币-2为零件
        inputCostType = 2;
    }

    protected override void BuildingSpecialProduce()
    {
        //根据productionCostType判断不同资源消耗数量最后生产单位
        if (PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost);
            SpawnUnit();
            // Overdrive adds two more spawns after the first at no extra parts.
            if (isOverdrive)
            {
                SpawnUnit();
                SpawnUnit();
            }
        }
    }

    protected override void BuildingSpecialInputCostBonus()
    {
        if (isOverdrive)
        {

        }
    }
}

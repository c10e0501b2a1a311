//GrenadierCamp.cs
using UnityEngine;

public class GrenadierCamp : Building
{
    /// <summary>
    /// Fixes the cost currency to parts, so the check below reads the parts stock.
    /// </summary>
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
            // Overdrive spawns from a temporary clone whose move speed is doubled. The clone is
            // destroyed afterward, and the prefab asset stays unmodified.
            if (isOverdrive)
            {
                Unit overdriveUnit = Instantiate(unitPrefab);
                overdriveUnit.SetSpeed(overdriveUnit.moveSpeed * 2);
                SpawnUnit(overdriveUnit);
                Destroy(overdriveUnit.gameObject);
            }
            else
            {
                SpawnUnit();
            }

        }
    }
}

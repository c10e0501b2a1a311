//SecurityCamp.cs
using UnityEngine;

public class SecurityCamp : Building
{
    /// <summary>
    /// Fixes the cost currency to parts for this camp.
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
            if (isOverdrive)
            {
                // The overdrive clone's max HP grows by basicHP, and current HP is refilled to
                // that new max before spawning. Example: basicHP 50 and maxHP 50 give 100/100. The
                // clone is destroyed afterward.
                Unit overdriveUnit = Instantiate(unitPrefab);
                overdriveUnit.maxHP += overdriveUnit.basicHP;
                overdriveUnit.currentHP = overdriveUnit.maxHP;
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

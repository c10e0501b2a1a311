/*
 * When parts cover the input cost, production spends them and heals every living army unit with
 * nameKey UnitName_40 by recoverPercent of its max HP, so 0.2 heals 40 on a 200 HP unit.
 */
using UnityEngine;

public class Commander_21_RepairCore : Building
{
    public float recoverPercent;

    protected override void BuildingSpecialAwake()
    {        
    }

    protected override void BuildingSpecialProduce()
    {
        if (PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost, false);
            
            foreach (Unit unit in UnitManager.instance.armyUnitList)
            {
                if (unit.nameKey == "UnitName_40" && unit.currentHP > 0)
                {
                    unit.RecoverHP(unit.maxHP * recoverPercent, true, true);
                }
            }
        }
    }
}

/*
 * When parts cover the input cost, production spends them and extends the attack range of every
 * living army unit with nameKey UnitName_40 by addRange. In overdrive it also adds addRange to the
 * commander's rangeBonus and refreshes the skill tips.
 */
using UnityEngine;

public class Commander_21_TargetingCore : Building
{
    public float addRange;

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
                    // Range accumulates, so three productions with addRange 0.5 add 1.5.
                    unit.attackRange += addRange;
                }
            }

            if (isOverdrive)
            {
                Commander_21 commander = CommanderManager.instance.currentCommander.GetComponent<Commander_21>();
                if (commander != null)
                {
                    commander.rangeBonus += addRange;
                    CommanderManager.instance.UpdateSkillDescTipsText();
                }
            }
        }
    }
}

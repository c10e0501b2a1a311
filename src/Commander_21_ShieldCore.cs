/*
 * When parts cover the input cost, production spends them and raises the max and current HP of
 * every living army unit with nameKey UnitName_40 by addHP. In overdrive it also adds addHP to the
 * commander's hpBonus and refreshes the skill tips.
 */
using UnityEngine;

public class Commander_21_ShieldCore : Building
{
    public int addHP;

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
                    // Both values rise together, so a unit at 50 of 100 HP with addHP 20 ends at
                    // 70 of 120.
                    unit.maxHP += addHP;
                    unit.currentHP += addHP;
                }
            }

            if (isOverdrive)
            {
                Commander_21 commander = CommanderManager.instance.currentCommander.GetComponent<Commander_21>();
                if (commander != null)
                {
                    commander.hpBonus += addHP;
                    CommanderManager.instance.UpdateSkillDescTipsText();
                }
            }
        }
    }
}

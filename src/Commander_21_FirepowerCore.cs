/*
 * When parts cover the input cost, production spends them and adds addATK to every living army
 * unit whose nameKey is UnitName_40. In overdrive it also adds the same amount to the current
 * commander's atkBonus and refreshes the skill tips.
 */
using UnityEngine;

public class Commander_21_FirepowerCore : Building
{
    public int addATK;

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
                // Units whose HP is zero or less are skipped.
                if (unit.nameKey == "UnitName_40" && unit.currentHP > 0)
                {
                    unit.currentAtk += addATK;
                }
            }

            if (isOverdrive)
            {
                // Nothing is added to the commander if the current commander has no Commander_21
                // component.
                Commander_21 commander = CommanderManager.instance.currentCommander.GetComponent<Commander_21>();
                if (commander != null)
                {
                    commander.atkBonus += addATK;
                    CommanderManager.instance.UpdateSkillDescTipsText();
                }
            }
        }
    }
}

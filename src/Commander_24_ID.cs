/*
 * When the parts cost is paid, production finds the army unit with the lowest current HP and the
 * enemy unit with the highest. It swaps their attack, current HP, max HP and armour, then
 * refreshes both health bars. Null entries are skipped, and nothing is swapped unless both units
 * exist.
 */
using UnityEngine;

public class Commander_24_ID: Building
{
    protected override void BuildingSpecialAwake()
    {
    }

    protected override void BuildingSpecialProduce()
    {
        if (inputCostType == 1 && GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost, false);
        }

        if (inputCostType == 2 && PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost, false);
            
            Unit weakestArmyUnit = null;
            Unit strongestEnemyUnit = null;

            foreach (Unit unit in UnitManager.instance.armyUnitList)
            {
                if (unit != null)
                {
                    if (weakestArmyUnit == null)
                    {
                        weakestArmyUnit = unit;
                    }
                    else if (unit.currentHP < weakestArmyUnit.currentHP)
                    {
                        weakestArmyUnit = unit;
                    }
                }
            }

            foreach (Unit unit in UnitManager.instance.enemyUnitList)
            {
                if (unit != null)
                {
                    if (strongestEnemyUnit == null)
                    {
                        strongestEnemyUnit = unit;
                    }
                    else if (unit.currentHP > strongestEnemyUnit.currentHP)
                    {
                        strongestEnemyUnit = unit;
                    }
                }
            }
            
            if (strongestEnemyUnit != null && weakestArmyUnit != null)
            {
                // The enemy's four values are saved before they are overwritten so they can go to
                // the army unit. For example, an army unit at 5 of 50 HP and an enemy at 300 of
                // 300 trade places, leaving the army unit at 300 of 300.
                float tempAtk = strongestEnemyUnit.currentAtk;
                float tempCurrentHP = strongestEnemyUnit.currentHP;
                float tempMaxHP = strongestEnemyUnit.maxHP;
                float tempArmour = strongestEnemyUnit.armour;

                strongestEnemyUnit.currentAtk = weakestArmyUnit.currentAtk;
                strongestEnemyUnit.currentHP = weakestArmyUnit.currentHP;
                strongestEnemyUnit.maxHP = weakestArmyUnit.maxHP;
                strongestEnemyUnit.armour = weakestArmyUnit.armour;

                weakestArmyUnit.currentAtk = tempAtk;
                weakestArmyUnit.currentHP = tempCurrentHP;
                weakestArmyUnit.maxHP = tempMaxHP;
                weakestArmyUnit.armour = tempArmour;

                // Both bars are refreshed because both units' HP values changed.
                weakestArmyUnit.UpdateHealthBar();
                strongestEnemyUnit.UpdateHealthBar();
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

    void SellEffect()
    {
    }
}

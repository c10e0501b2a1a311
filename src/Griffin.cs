/*
 * Melee unit running SoldierAI with its damage step overridden. For the army faction, relic 58
 * from either the relic or the mastery source raises the attack used against flying or non-melee
 * targets before armour is applied. At start, relic 21 from either source turns on addStealHeath
 * for army Griffins.
 */
using UnityEngine;

public class Griffin : Unit
{
    protected override void UnitSpecialStart()
    {
        if (faction == Faction.Army)
        {
            if (RelicManager.instance.CheckRelicActive(21) || MasteryManager.instance.CheckRelicActive(21))
            {
                addStealHeath = true;
            }
        }
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }

    protected override bool UnitSpecialDealDamage()
    {
        if (target != null)
        {
            if (target.GetComponent<Unit>() != null)
            {
                if (target.GetComponent<Unit>().currentHP > 0)
                {
                    if (!CheckTargetInRangeBeforeDealDamage())
                    {
                        return false;
                    }
                    Unit targetUnit = target.GetComponent<Unit>();
                    // Each active source of relic 58 adds three times currentAtk. With currentAtk
                    // 10, the pre-armour attack becomes 40 with one source and 70 with both.
                    float calced_atk = currentAtk;
                    if (faction == Faction.Army)
                    {
                        if (targetUnit.fly || !targetUnit.melee)
                        {
                            if (RelicManager.instance.CheckRelicActive(58))
                            {
                                calced_atk += currentAtk * 3f;
                            }
                            if (MasteryManager.instance.CheckRelicActive(58))
                            {
                                calced_atk = calced_atk + currentAtk * 3f;
                            }

                        }

                    }
                    float damage = CalculateDamageByTargetArmour(targetUnit, calced_atk);
                    targetUnit.TakeDamage(damage, true, true);
                    if (stealHealth)
                    {
                        RecoverHP(damage);
                    }
                }
            }
        }
        // The method returns false on every path, including after a successful hit.
        return false;
    }
}

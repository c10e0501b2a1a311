/*
 * Melee unit on SoldierAI with two linked army-only relic effects. Relic 20's attack effect sets a
 * non-building target's armour to 0. Relic 54, in the damage step, adds bonus attack against any
 * non-building target whose armour is 0, which is exactly the state relic 20 produces.
 */
using UnityEngine;

public class Halberd : Unit
{
    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }

    protected override void UnitSpecialAttackEffect()
    {
        if (faction == Faction.Army)
        {
            if (RelicManager.instance.CheckRelicActive(20) || MasteryManager.instance.CheckRelicActive(20))
            {
                if (target != null)
                {
                    // Buildings are skipped, so their armour is never zeroed here.
                    if (target.gameObject.GetComponent<Building>() != null)
                    {
                        return;
                    }
                    Unit _unit = target.GetComponent<Unit>();
                    if (_unit != null)
                    {
                        _unit.armour = 0;
                    }
                }
            }
        }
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
                    float calced_atk = currentAtk;
                    // The bonus needs armour exactly 0. Each relic 54 source adds 3 × currentAtk,
                    // so currentAtk 5 becomes 20, or 35 with both sources, before
                    // CalculateDamageByTargetArmour.
                    if (targetUnit.GetComponent<Building>() == null && targetUnit.armour == 0 && faction == Faction.Army)
                    {
                        if (RelicManager.instance.CheckRelicActive(54))
                        {
                            calced_atk += currentAtk * 3;
                        }
                        if (MasteryManager.instance.CheckRelicActive(54))
                        {
                            calced_atk += currentAtk * 3;
                        }

                    }
                    // Lifesteal heals by the post-armour damage, not by the raw attack.
                    float damage = CalculateDamageByTargetArmour(targetUnit, calced_atk);
                    targetUnit.TakeDamage(damage, true, true);
                    if (stealHealth)
                    {
                        RecoverHP(damage);
                    }
                }
            }
        }
        // The method returns false on every path, whether or not a hit landed.
        return false;
    }
}

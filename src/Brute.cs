/*
 * Melee unit on SoldierAI with its own damage step. UnitSpecialDealDamage hits only a living Unit
 * target that is still in range, and it reduces damage by armour through
 * CalculateDamageByTargetArmour. Army brutes also get relic effects on top. It returns false on
 * every path.
 */
using UnityEngine;

public class Brute : Unit
{
    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }

    protected override bool UnitSpecialDealDamage()
    {
        if (target != null && target.GetComponent<Unit>() != null && target.GetComponent<Unit>().currentHP > 0f)
        {
            if (!CheckTargetInRangeBeforeDealDamage())
            {
                return false;
            }

            Unit hit = target.GetComponent<Unit>();
            float damage = currentAtk;

            // Relic 81 (either source) applies when an army brute hits a non-building at or below
            // half HP, e.g. 40 of 100. It first deals damage equal to the target's current HP,
            // before the normal hit.
            if (hit.currentHP <= hit.maxHP * 0.5f && faction == Faction.Army && hit.gameObject.GetComponent<Building>() == null)
            {
                if (RelicManager.instance.CheckRelicActive(81) || MasteryManager.instance.CheckRelicActive(81))
                {
                    hit.TakeDamage(hit.currentHP, true, true);
                }
            }

            float damageAfterArmor = CalculateDamageByTargetArmour(hit, damage);
            
            hit.TakeDamage(damageAfterArmor, true, true);

            // After the hit, a kill heals the brute by 50% of its max HP per active relic 82
            // source, up to 100% with both.
            if (hit.currentHP <= 0f && faction == Faction.Army)
            {
                if (RelicManager.instance.CheckRelicActive(82))
                {
                    RecoverHP(maxHP * 0.5f, true, true);
                }
                if (MasteryManager.instance.CheckRelicActive(82))
                {
                    RecoverHP(maxHP * 0.5f, true, true);
                }
            }

            // Life steal heals by the damage left after armour, not by the raw attack.
            if (stealHealth)
            {
                RecoverHP(damageAfterArmor, true, true);
            }
        }

        return false;

        
    }
}

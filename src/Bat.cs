/*
 * Melee unit on the base SoldierAI. Its attack effect debuffs the Unit it hits, but only when the
 * bat is on the army side and the target is not a building. Relic and mastery sources with the
 * same ID stack for 71 and 73, while 72 applies once if either is active.
 */
using UnityEngine;

public class Bat : Unit
{
    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }

    protected override void UnitSpecialAttackEffect()
    {
        if (faction == Faction.Army && target != null && target.gameObject.GetComponent<Building>() == null)
        {
            Unit hit = target.GetComponent<Unit>();
            if (hit != null)
            {
                // Zeroing armour and anti-armour gives the same result however often it runs, so
                // one combined check covers both sources.
                if (RelicManager.instance.CheckRelicActive(72) || MasteryManager.instance.CheckRelicActive(72))
                {
                    hit.antiArmour = false;
                    hit.armour = 0f;
                }
                if (RelicManager.instance.CheckRelicActive(71))
                {
                    // Each source adds 5 s to the target's attack cooldown, so both together add
                    // 10 s.
                    hit.attackCooldown += 5f;
                }
                if (MasteryManager.instance.CheckRelicActive(71))
                {
                    hit.attackCooldown += 5f;
                }
                if (RelicManager.instance.CheckRelicActive(73))
                {
                    // Each source cuts attack by 5 with a floor of 1. For example, atk 8 with both
                    // sources goes 8 → 3 → -2, which is clamped to 1.
                    hit.currentAtk -= 5f;
                    if (hit.currentAtk < 1f)
                    {
                        hit.currentAtk = 1f;
                    }
                }
                if (MasteryManager.instance.CheckRelicActive(73))
                {
                    hit.currentAtk -= 5f;
                    if (hit.currentAtk < 1f)
                    {
                        hit.currentAtk = 1f;
                    }
                }
            }
        }
    }
}

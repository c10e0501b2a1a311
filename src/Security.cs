/*
 * Melee unit on SoldierAI whose army relics scale off max HP at start and weaken what it hits.
 * Relics 90 and 91 add attack and armour, and relic 89's attack effect drains the target's attack.
 */
using UnityEngine;

public class Security : Unit
{
    protected override void UnitSpecialStart()
    {
        if (faction == Faction.Army)
        {
            // Each source adds half of maxHP as measured at start. With maxHP 20, each relic 90
            // source gives +10 attack and each relic 91 source gives +10 armour.
            if (relicManager.CheckRelicActive(90))
            {
                currentAtk = currentAtk + maxHP * 0.5f;
            }
            if (masteryManager.CheckRelicActive(90))
            {
                currentAtk = currentAtk + maxHP * 0.5f;
            }
            if (relicManager.CheckRelicActive(91))
            {
                armour = armour + maxHP * 0.5f;
            }
            if (masteryManager.CheckRelicActive(91))
            {
                armour = armour + maxHP * 0.5f;
            }
        }
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }

    protected override void UnitSpecialAttackEffect()
    {
        if (faction == Faction.Army)
        {
            int level = 0;
            if (relicManager.CheckRelicActive(89))
            {
                level = level + 1;
            }
            if (masteryManager.CheckRelicActive(89))
            {
                level = level + 1;
            }
            if (level > 0)
            {
                if (target != null)
                {
                    if (target.gameObject.GetComponent<Building>() != null)
                    {
                        return;
                    }
                    Unit _unit = target.GetComponent<Unit>();
                    if (_unit != null)
                    {
                        // The reduction is 3 per source and is floored at 1, so attack 5 with both
                        // sources drops to 1, not −1. Buildings are exempt.
                        _unit.currentAtk = _unit.currentAtk - (level * 3);
                        if (_unit.currentAtk < 1)
                        {
                            _unit.currentAtk = 1;
                        }
                    }
                }
            }
        }
    }
}

/*
 * Melee commander unit; an Army guard under commander 3 gains 10 max and current HP per active
 * relic, counting at most 30 relics, so 12 relics give +120.
 */
using UnityEngine;

public class Commander_3_RoyalGuard : Unit
{
    protected override void UnitSpecialStart()
    {
        if (faction == Faction.Army && CommanderManager.instance.currentCommander.id == 3)
        {
            int count = RelicManager.instance.activeRelics.Count;
            if (count > 30)
                count = 30;
            maxHP += count * 10;
            currentHP += count * 10;
        }
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }
}

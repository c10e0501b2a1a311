/*
 * Tyrant unit that fights with the soldier AI and, in the Army faction, may escape death through
 * relic 83.
 */
using UnityEngine;

public class Tyrant : Unit
{
    protected override void UnitSpecialStart()
    {
        
    }
    protected override bool UnitSpecialDie()
    {
        if (faction != Faction.Army)
        {
            return true;
        }
        
        int relicNum = 0;
        if (relicManager.CheckRelicActive(83))
        {
            relicNum++;
        }

        if (masteryManager.CheckRelicActive(83))
        {
            relicNum++;
        }
        if (relicNum > 0)
        {
            // One active source succeeds on 31 of 100 draws and both on 61; success refills HP to
            // max and returns false instead of true.
            if (Random.Range(0, 100) <= 30 * relicNum)
            {
                currentHP = maxHP;
                UpdateHealthBar();
                return false;
            }
        }
        
        return true;
    
    }
    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }
}

/*
 * Melee commander unit that is flagged unitOnly on awake and resets its HP and attack to their
 * base values at start.
 */
using UnityEngine;

public class Commander_4_Hand : Unit
{
    protected override void UnitSpecialAwake()
    {
        unitOnly = true;
    }

    protected override void UnitSpecialStart()
    {
        SetHP(basicHP);
        SetAtkValue(basicAtk);
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }
}

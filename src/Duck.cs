/*
 * Melee unit driven by the soldier AI that clears its special description key at start.
 */
using UnityEngine;

public class Duck : Unit
{
    protected override void UnitSpecialStart()
    {
        specialDescKey = null;
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }
}

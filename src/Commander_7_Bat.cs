/*
 * Melee commander unit that turns on life steal at start.
 */
using UnityEngine;

public class Commander_7_Bat : Unit
{
    protected override void UnitSpecialStart()
    {
        stealHealth = true;
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }
}

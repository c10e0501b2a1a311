/*
 * Melee commander unit driven entirely by the shared soldier AI.
 */
using UnityEngine;

public class Commander_9_Pirate : Unit
{
    protected override void UnitSpecialStart()
    {
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }
}

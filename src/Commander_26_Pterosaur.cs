/*
 * Commander unit whose only behaviour of its own is running the base SoldierAI.
 */
using DG.Tweening;
using UnityEngine;

public class Commander_26_Pterosaur : Unit
{
    protected override void UnitSpecialStart()
    {

    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }
}

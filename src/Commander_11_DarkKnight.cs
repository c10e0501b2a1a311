/*
 * Commander unit whose only behaviour of its own is running the base SoldierAI each frame.
 */
using DG.Tweening;
using UnityEngine;

public class Commander_11_DarkKnight : Unit
{
    protected override void UnitSpecialStart()
    {
        
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }


    
}

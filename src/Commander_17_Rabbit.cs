using DG.Tweening;
using UnityEngine;

public class Commander_17_Rabbit : Unit
{
    protected override void UnitSpecialStart()
    {
        
    }

    /// <summary>
    /// Commander unit whose only behaviour of its own is running the base SoldierAI each frame.
    /// </summary>
    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }
}

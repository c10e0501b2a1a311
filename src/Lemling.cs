using UnityEngine;

/// <summary>
/// Summoned helper using only the shared soldier AI.
/// </summary>
public class Lemling : Unit
{
    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }


}

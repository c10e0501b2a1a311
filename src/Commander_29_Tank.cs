/*
 * Archer-AI commander unit whose shot summons one summonPrefab unit instead of a projectile, as
 * long as the target still has a Unit.
 */
using UnityEngine;

public class Commander_29_Tank : Unit
{
    protected override void UnitSpecialStart()
    {
    }

    public Unit summonPrefab;
    protected override void UnitSpecialUpdate()
    {
        ArcherAI();
    }

    private void FireBullet()
    {
        if (target != null && target.GetComponent<Unit>() != null)
        {
            SummonUnit(summonPrefab);
        }
    }
}

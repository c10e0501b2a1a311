/*
 * Melee commander unit on SoldierAI. Its attack effect deals the full currentAtk to every living,
 * non-flying enemy Unit whose collider overlaps a 1.5 × 1.5 box centred on itself.
 */
using UnityEngine;

public class Commander_10_Berserker : Unit
{
    protected override void UnitSpecialAttackEffect()
    {
        Collider2D[] hits = Physics2D.OverlapBoxAll(
            transform.position,
            new Vector2(1.5f, 1.5f),
            0f
        );

        foreach (Collider2D hit in hits)
        {
            Unit targetUnit = hit.GetComponent<Unit>();
            if (targetUnit != null && !targetUnit.fly && targetUnit.currentHP > 0f && targetUnit.IsEnemy(this))
            {
                targetUnit.TakeDamage(currentAtk, true, true);
            }
        }
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }
}

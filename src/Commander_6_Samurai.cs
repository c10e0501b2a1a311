/*
 * Melee commander unit whose attacks deal bonus damage equal to its own missing health.
 */
using UnityEngine;

public class Commander_6_Samurai : Unit
{
    protected override void UnitSpecialStart()
    {
        
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }

    protected override void UnitSpecialAttackEffect()
    {
        if (target != null)
        {
            Unit enemyUnit = target.GetComponent<Unit>();
            if (enemyUnit != null && enemyUnit.currentHP > 0)
            {
                // With 100 max HP and 30 current HP the target takes an extra 70; at full health
                // nothing is added.
                float damage = maxHP - currentHP;
                if (damage > 0)
                {
                    enemyUnit.TakeDamage(damage,true);
                }
            }
        }
    }
}

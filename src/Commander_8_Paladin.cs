/*
 * Melee commander unit whose every attack heals nearby living non-building allies by healPerHit
 * and plays a heal effect.
 */
using UnityEngine;

public class Commander_8_Paladin : Unit
{
    public int healPerHit;
    public GameObject healEffect;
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
            // Scans a 1.5 by 1.5 box centred on this unit; the heal effect is spawned once per
            // attack even when no ally qualifies.
            Collider2D[] Colliders = Physics2D.OverlapBoxAll(transform.position, new Vector2(1.5f, 1.5f), 0);
            foreach (var collider in Colliders)
            {
                Unit unit = collider.GetComponent<Unit>();
                if (unit != null && unit.isBuilding == false && unit.IsEnemy(this) == false && unit.currentHP > 0)
                {
                    unit.RecoverHP(healPerHit);
                }
            }
            Instantiate(healEffect, transform.position, Quaternion.identity);
        }
    }
}

/*
 * Commander unit on SoldierAI that transforms when it attacks. If it has a target, it picks the
 * highest-HP eligible unit within a 5 × 5 box around itself. It then spawns an army copy of that
 * unit at its own position through SpawnArmyUnitWithoutBonus, plays an effect and dies.
 */
using DG.Tweening;
using UnityEngine;

public class Commander_16_Monkey : Unit
{
    public GameObject effect;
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
            Unit healthiestUnit = null;
            Collider2D[] nearbyColliders = Physics2D.OverlapBoxAll(transform.position, new Vector2(5f, 5f), 0f);
            foreach (var nearbyCollider in nearbyColliders)
            {
                Unit nearbyUnit = nearbyCollider.GetComponent<Unit>();
                // Eligible units are alive and on the ground, are not buildings or luggage, and do
                // not have nameKey UnitName_64. Faction is not checked.
                if (nearbyUnit != null && !nearbyUnit.isBuilding && nearbyUnit.currentHP > 0f && !nearbyUnit.fly && nearbyUnit.nameKey != "UnitName_64" && !nearbyUnit.isLuggage)
                {
                    if (healthiestUnit == null)
                    {
                        healthiestUnit = nearbyUnit;
                    }
                    else
                    {
                        // Because the test is >=, ties go to the later collider in the overlap
                        // result.
                        if (nearbyUnit.currentHP >= healthiestUnit.currentHP)
                        {
                            healthiestUnit = nearbyUnit;
                        }
                    }
                }
            }

            if (healthiestUnit != null)
            {
                UnitManager.instance.SpawnArmyUnitWithoutBonus(healthiestUnit, transform.position);
                Instantiate(effect, transform.position, Quaternion.identity);

                // If no unit qualifies, the monkey stays as it is and keeps fighting.
                Die();
            }
            
        }
    }
}

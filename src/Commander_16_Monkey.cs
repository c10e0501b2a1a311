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

    /// <summary>
    /// On a hit, copies the healthiest eligible ground unit within a 5 by 5 box, then dies. Ties go
    /// to the unit found last. Buildings, luggage and UnitName_64 are excluded.
    /// </summary>
    protected override void UnitSpecialAttackEffect()
    {
        if (target != null)
        {
            Unit startUnit = null;
            Collider2D[] surUnits = Physics2D.OverlapBoxAll(transform.position, new Vector2(5f, 5f), 0f);
            foreach (var surUnit in surUnits)
            {
                Unit sUnit = surUnit.GetComponent<Unit>();
                // The box includes enemies and the monkey itself, since faction is not checked.
                if (sUnit != null && !sUnit.isBuilding && sUnit.currentHP > 0f && !sUnit.fly && sUnit.nameKey != "UnitName_64" && !sUnit.isLuggage)
                {
                    if (startUnit == null)
                    {
                        startUnit = sUnit;
                    }
                    else
                    {
                        if (sUnit.currentHP >= startUnit.currentHP)
                        {
                            startUnit = sUnit;
                        }
                    }
                }
            }

            if (startUnit != null)
            {
                UnitManager.instance.SpawnArmyUnitWithoutBonus(startUnit, transform.position);
                Instantiate(effect, transform.position, Quaternion.identity);

                Die();
            }
            
        }
    }
}

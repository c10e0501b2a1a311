/*
 * Gains production speed for each adjacent closed cell. On each production it deals damage to the
 * enemy base held by GameManager.
 */
using UnityEngine;

public class Commander_5_Thorn : Building
{
    public float speedBonusPerAdjacentClosedCell;
    public float damage;
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        int closeCount = CalculateAdjacentClosedCells();
        AddProductionSpeedBonusFromBuildings(this,closeCount * speedBonusPerAdjacentClosedCell);
    }

    protected override void BuildingSpecialUpdate()
    {
    }

    protected override void BuildingSpecialProductionRefresh()
    {
    }

    protected override void BuildingSpecialProduce()
    {
        GameManager.Instance.enemyBase.TakeDamage(damage);
    }
}

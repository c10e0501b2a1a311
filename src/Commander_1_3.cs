/*
 * Sets speedBonusFromLeft to the left neighbour's total speed bonus and asks the right neighbour
 * to refresh its produce speed. This runs on enable and then every calculateCD seconds.
 */
using UnityEngine;

public class Commander_1_3 : Building
{
    public float calculateCD = 0.2f;
    private Building leftBuilding, rightBuilding;
    public float speedBonusFromLeft, speedBonusFromRight;

    private float calculateTimer;

    protected override void BuildingSpecialEnable()
    {
        CalculateBonus();
    }

    protected override void BuildingSpecialUpdate()
    {
        // Unscaled time keeps the recalculation at a fixed real-time rate whatever the game speed.
        calculateTimer += Time.unscaledDeltaTime;

        if (calculateTimer >= calculateCD)
        {
            CalculateBonus();
            calculateTimer = 0;
        }
    }

    void CalculateBonus()
    {
        rightBuilding = GetRightBuilding();
        leftBuilding = GetLeftBuilding();

        if (leftBuilding != null)
        {
            speedBonusFromLeft = leftBuilding.totalSpeedBonus;
        }
        else
        {
            // With no left neighbour the bonus falls back to 0.
            speedBonusFromLeft = 0;
        }

        if (rightBuilding != null)
        {
            rightBuilding.RefreshProduceSpeed();
        }
    }
}

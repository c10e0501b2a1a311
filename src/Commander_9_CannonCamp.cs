/*
 * Produces units and speeds up over time. The battle cry resets the timer. Each frame adds elapsed
 * time and asks for a production speed refresh, which reads currentSpecialSpeedBonus back through
 * BuildingSpecialProductionSpeedBonus.
 */
using UnityEngine;

public class Commander_9_CannonCamp : Building
{
    private float speedBonusPeSecond = 0.0033f;
    public float maxSpeedBonus;
    public float timer;
    public float currentSpecialSpeedBonus;
    protected override void BuildingSpecialBattleCry()
    {
        timer = 0;
        currentSpecialSpeedBonus = 0;
    }

    protected override void BuildingSpecialUpdate()
    {
        timer += Time.deltaTime;
        // Floor makes the bonus step once per whole second. For example, at 12.7 s it is 12 ×
        // 0.0033 = 0.0396.
        currentSpecialSpeedBonus = Mathf.Floor(timer) * speedBonusPeSecond;
        
        
        RefreshProduceSpeed();
    }

    protected override void BuildingSpecialProductionRefresh()
    {
        
    }

    protected override void BuildingSpecialProduce()
    {
        SpawnUnit();
    }

    protected override void BuildingSpecialProductionSpeedBonus()
    {
        AddProductionSpeedBonusFromBuildings(this,currentSpecialSpeedBonus);
    }
}

/*
 * Spawns units and ramps its production speed bonus up in whole-second steps, capped at
 * maxSpeedBonus unless relic 33 is active through RelicManager or MasteryManager.
 */
using UnityEngine;

public class HalberdCamp : Building
{
    public float speedBonusPeSecond = 0;
    public float maxSpeedBonus = 0;
    private float timer = 0;
    private float currentSpecialSpeedBonus = 0;

    protected override void BuildingSpecialUpdate()
    {
        if(RelicManager.instance.CheckRelicActive(33) || MasteryManager.instance.CheckRelicActive(33))//循环计算加速
        {
            timer += Time.deltaTime;
            // Floor makes the bonus grow once per full second, and RefreshProduceSpeed reapplies
            // it every frame.
            currentSpecialSpeedBonus = Mathf.Floor(timer) * speedBonusPeSecond;
            RefreshProduceSpeed();
        }
        else
        {
            // The cap is checked before the step, so the last step can pass it: 0.1 per second
            // with a cap of 0.25 stops at 0.3.
            if(currentSpecialSpeedBonus < maxSpeedBonus)
            {
                timer += Time.deltaTime;
                currentSpecialSpeedBonus = Mathf.Floor(timer) * speedBonusPeSecond;
                RefreshProduceSpeed();
            }
        }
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

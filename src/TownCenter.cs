/*
 * Holds an addPercent of 0.2, raised to 0.5 if relic 34 is active at awake.
 */
using UnityEngine;

public class TownCenter : Building
{
    public float addPercent = 0.2f;
    protected override void BuildingSpecialAwake()
    {
        if(RelicManager.instance.CheckRelicActive(34))//工艺大师
        {
            addPercent = 0.5f;
        }
    }
}

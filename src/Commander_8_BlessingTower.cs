/*
 * Every special hook is overridden with an empty body, so none of them adds behaviour of its own.
 */
using UnityEngine;

public class Commander_8_BlessingTower : Building
{
    protected override void BuildingSpecialProductionSpeedBonus()
    {
    }

    protected override void BuildingSpecialBattleCry()
    {
    }

    protected override void BuildingSpecialUpdate()
    {
    }

    protected override void BuildingSpecialProductionRefresh()
    {
    }

    protected override void BuildingSpecialProduce()
    {
    }
}

/// <summary>
/// Sacrifice spends soul in whole multiples of the cost. Each multiple lowers both the army and the
/// enemy unit limit by one, and neither limit goes below 1.
/// </summary>
public class Commander_20_4 : Building
{
    protected override void BuildingSpecialSacrifice()
    {
        if (this.costSoul != 0)
        {
            while (this.currentSoul >= this.costSoul)
            {
                this.currentSoul -= this.costSoul;
                // The two limits are checked separately, so one can stop falling at 1 while the
                // other keeps dropping.
                if (UnitManager.instance.armyUnitLimit > 1)
                {
                    UnitManager.instance.armyUnitLimit--;
                }

                if (UnitManager.instance.enemyUnitLimit > 1)
                {
                    UnitManager.instance.enemyUnitLimit--;
                }
            }
        }
    }

    protected override void BuildingSpecialSurge()
    {

    }

    protected override void BuildingSpecialSell()
    {
    }
}

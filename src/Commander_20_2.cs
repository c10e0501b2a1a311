/// <summary>
/// Sacrifice spends soul in whole multiples of the cost and applies one randomly selected relic
/// effect per multiple. It only runs while 30 or fewer relics are active.
/// </summary>
public class Commander_20_2 : Building
{
    protected override void BuildingSpecialSacrifice()
    {
        // The relic count is checked once before the loop, so 40 soul at cost 10 applies four
        // relics even when that takes the total past 30.
        if (this.costSoul != 0 && RelicManager.instance.activeRelics.Count <= 30)
        {
            while (this.currentSoul >= this.costSoul)
            {
                this.currentSoul -= this.costSoul;

                //添加遗物效果
                Relic newRelic = RelicManager.instance.SelectRandomRelic();
                RelicManager.instance.ExecuteRelicEffect(newRelic, false);
            }
        }
    }

    protected override void BuildingSpecialSurge()
    {
        
    }

    protected override void BuildingSpecialSell()
    {
    }

    protected override void BuildingSpecialBattleCry()
    {
    }
}

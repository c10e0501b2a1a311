/// <summary>
/// Surge lowers the soul limit by 500, with a floor of 1, then adds a tenth of the new limit as
/// soul, at least 1.
/// </summary>
public class Commander_19_Bone : Building
{
    protected override void BuildingSpecialSacrifice()
    {
        if (this.costSoul != 0)
        {
            while (this.currentSoul >= this.costSoul)
            {
                this.currentSoul -= this.costSoul;
            }
        }
    }

    protected override void BuildingSpecialSurge()
    {
        if (soulLimit > 500)
        {
            soulLimit -= 500;
        }
        else
        {
            soulLimit = 1;
        }

        UpdateSoulText();

        // Integer division: a limit of 1200 becomes 700 and adds 70 soul, while a limit of 300
        // drops to 1 and adds 1.
        if (soulLimit / 10 > 1)
        {
            AddSoul(soulLimit / 10, true);
        }
        else
        {
            AddSoul(1, true);
        }
    }

    protected override void BuildingSpecialSell()
    {
    }
}

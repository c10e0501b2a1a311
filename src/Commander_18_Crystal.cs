/// <summary>
/// Drains soul in whole multiples of its cost on sacrifice, does nothing on surge, and on sale sets
/// the building manager's shared invincibility timer for all buildings to 100.
/// </summary>
public class Commander_18_Crystal : Building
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
    }

    protected override void BuildingSpecialSell()
    {
        BuildingManager.instance.allBuildingInvincibleTime = 100;
    }
}

/// <summary>
/// On sacrifice it cuts soul to the remainder below the cost, so 23 soul at cost 10 leaves 3. On
/// surge it spends ashCost ash from the commander manager, refreshes the ash display and spawns one
/// unit.
/// </summary>
public class Commander_18_Heart : Building
{
    public int ashCost;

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
        // Nothing is spent or spawned when the ash count is below ashCost.
        if (commanderManager.ashCount >= ashCost)
        {
            commanderManager.ashCount -= ashCost;
            commanderManager.UpdateAshText();
            SpawnUnit(null);
        }
    }

    protected override void BuildingSpecialSell()
    {
    }
}

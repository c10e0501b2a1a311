/// <summary>
/// Surge adds 50 soul, refreshes the soul text and raises the shop's basic refresh cost by 2.
/// Sacrifice and sale do nothing.
/// </summary>
public class Commander_20_1 : Building
{
    protected override void BuildingSpecialSacrifice()
    {
    }

    protected override void BuildingSpecialSurge()
    {
        AddSoul(50, true);
        UpdateSoulText();
        CardShopManager.instance.basicRefreshCost += 2;
    }

    protected override void BuildingSpecialSell()
    {
    }
}

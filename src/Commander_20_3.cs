/// <summary>
/// Its battle cry removes a card through the shop manager and lowers the enemy attack bonus by
/// 0.15. The other hooks do nothing.
/// </summary>
public class Commander_20_3 : Building
{
    protected override void BuildingSpecialSacrifice()
    {
    }

    protected override void BuildingSpecialSurge()
    {
    }

    protected override void BuildingSpecialSell()
    {
    }

    protected override void BuildingSpecialBattleCry()
    {
        CardShopManager.instance.RemoveCard();
        UnitManager.instance.atkBonus_Enemy = UnitManager.instance.atkBonus_Enemy - 0.15f;
    }
}

/// <summary>
/// When the parts cost is paid, production changes the enemy base's current attack: overdrive adds
/// 10, otherwise it drops by 1 with a floor of 1. Nothing changes if no enemy base is set, and the
/// gold path only spends.
/// </summary>
public class Commander_24_DDOS: Building
{
    protected override void BuildingSpecialAwake()
    {
    }

    protected override void BuildingSpecialProduce()
    {
        if (inputCostType == 1 && GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost, false);
        }

        if (inputCostType == 2 && PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost, false);
            Unit enemyBase = GameManager.Instance.enemyBase;
            if (isOverdrive)
            {
                if (enemyBase != null)
                {
                    enemyBase.currentAtk += 10;
                }
            }
            else
            {
                if (enemyBase != null)
                {
                    enemyBase.currentAtk--;
                    // The clamp keeps the attack from reaching zero, so an attack of 1 stays at 1.
                    if (enemyBase.currentAtk < 1)
                    {
                        enemyBase.currentAtk = 1;
                    }
                }
            }
        }
    }

    protected override void BuildingSpecialBattleCry()
    {
    }

    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }

    void SellEffect()
    {
    }
}

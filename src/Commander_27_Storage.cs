/*
 * Overrides every building hook shown with no behaviour, so producing, battle cry and selling
 * trigger nothing of its own.
 */
using UnityEngine;
using TMPro;

public class Commander_27_Storage : Building
{
    protected override void BuildingSpecialAwake()
    {
    }
    protected override void BuildingSpecialProduce()
    {

    }
    protected override void BuildingSpecialBattleCry()
    {

    }
    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }
    private void SellEffect()
    {

    }
}

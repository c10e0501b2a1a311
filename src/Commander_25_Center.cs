/*
 * Every hook is empty and the sell effect does nothing, so this type adds no special behaviour of
 * its own.
 */
using UnityEngine;

public class Commander_25_Center : Building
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

    void SellEffect()
    {
    }
}

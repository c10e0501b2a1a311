/*
 * Every hook is empty, and selling calls SellEffect, which also does nothing, so this type adds no
 * special behaviour of its own.
 */
using UnityEngine;

public class Commander_23_Forge : Building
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

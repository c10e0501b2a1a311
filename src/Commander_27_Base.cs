/*
 * Acts only on battle cry: it draws a random relic from RelicManager and applies its effect at
 * once, unless more than 30 relics are already active, in which case nothing happens.
 */
using UnityEngine;
using TMPro;

public class Commander_27_Base : Building
{
    protected override void BuildingSpecialAwake()
    {
    }
    protected override void BuildingSpecialProduce()
    {

    }
    protected override void BuildingSpecialBattleCry()
    {
        if (RelicManager.instance.activeRelics.Count > 30)
        {
            return;
        }
        //这里是随机抽一个遗物，然后直接得到
        Relic newRelic = RelicManager.instance.SelectRandomRelic();
        RelicManager.instance.ExecuteRelicEffect(newRelic);
    }
    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }
    private void SellEffect()
    {

    }
}

/*
 * Gives gold on battle cry, and lengthens the portal timer by 0.5 when the building is sold or
 * when its Unit's HP reaches zero. dieEffectDone makes the death penalty fire only once while the
 * disabled update keeps running.
 */
using UnityEngine;

public class MadnessEngine : Building
{
    public int addGold;
    public float cdIncreasePercent;
    [HideInInspector]
    public Unit unitScript;
    bool dieEffectDone;

    protected override void BuildingSpecialAwake()
    {
        // The Unit on the same GameObject supplies the HP that the disabled update checks.
        unitScript = GetComponent<Unit>();
    }

    protected override void BuildingSpecialSacrifice()
    {

    }

    protected override void BuildingSpecialBattleCry() // 战嚎+金
    {
        GoldManager.Instance.AddGold(addGold, true);
        ProduceNumberController.instance.SpawnProduceGoldNumber(addGold, transform.position);

    }

    protected override void BuildingSpecialSell() // 出售增加倒计时
    {
        portalManager.requireTime += 0.5f;
        portalManager.UpdateTimeText();
    }

    protected override void BuildingSpecialDisableUpdate()
    {
        if (unitScript.currentHP <= 0 && dieEffectDone == false)
        {
            // Applies the same timer penalty as selling, then marks it as done so later frames
            // skip it.
            portalManager.requireTime += 0.5f;
            portalManager.UpdateTimeText();
            dieEffectDone = true;
        }
    }

    protected override void BuildingSpecialSurge() // 聚集
    {

    }
}

/*
 * Acts only when sold: it strengthens the current Commander_28 in whichever mode is active and
 * lengthens that commander's skill cooldown. If the current commander has no Commander_28
 * component, nothing changes.
 */
using UnityEngine;
using TMPro;

public class Commander_28_Core : Building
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
        Commander_28 commander = commanderManager.currentCommander.GetComponent<Commander_28>();
        if (commander != null)
        {
            if (commander.mode == 1)
            {
                // Each mode gains 20% of its basic value per sale, so mode1_atk_basic 50 adds 10.
                // Mode 3 also scales by the current level, so basic 10 at level 3 adds 6.
                // RoundToInt rounds halves to the even number.
                commander.mode1_atk = commander.mode1_atk + Mathf.RoundToInt(commander.mode1_atk_basic * 0.2f);
            }
            if (commander.mode == 2)
            {
                commander.mode2_bonus = commander.mode2_bonus + commander.mode2_bonus_basic * 0.2f;
            }
            if (commander.mode == 3)
            {
                commander.mode3_addParts = commander.mode3_addParts + Mathf.RoundToInt(commander.mode3_addParts_basic * 0.2f * LevelManager.instance.currentLevel);
            }
            // The cooldown grows by 30 per sale, and the current timer restarts at the new full
            // length.
            commander.skillCoolDown = commander.skillCoolDown + 30;
            commander.skillCurrentCoolDown = commander.skillCoolDown;
        }
    }
}

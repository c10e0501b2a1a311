/*
 * A commander whose skill places skillPreCastPrefab on the cursor and whose passive turns the
 * current gold into a cooldown bonus. Once a second, CommanderSpecialUpdate recomputes the bonus
 * and writes it under the key "commander2" in the inherited dynamicCooldownBonuses table. The
 * start hook has no scene check, so it resets the attack and scale values in any scene.
 */
using Coffee.UIEffects;
using System.Collections.Generic; // Added for List
using System.Collections;       // Added for IEnumerator
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Localization.Components;


public class Commander_2 : Commander
{
    public GameObject skillPreCastPrefab;
    private float checkGoldInterval = 1f;
    public float coolSpeedBonusPerGold = 0.1f;
    public float basicAtk;
    [HideInInspector]
    public float currentAtk;
    public float basicSacle;
    public float scaleBonus;
    [HideInInspector]
    public float currentScale;
    public int killGold;

    private float checkTimer = 0;
    private float dynamicCooldownBonus = 0f;

    protected override void CommanderSpecialStart()
    {
        currentAtk = basicAtk;
        currentScale = basicSacle;
        scaleBonus = 0;

    }

    protected override void CommanderSpecialSkillTextUpdate()
    {
        skillDescription_current = LanguageDynamic.CombineText("SkillDesc_2",currentAtk.ToString());

    }

    protected override void CommanderSpecialUpdate()
    {
        checkTimer += Time.deltaTime;
        if (checkTimer >= checkGoldInterval)
        {
            checkTimer = 0;
            // Example: 2000 gold at 0.1 per gold gives 2000 * 0.1 * 0.01 = 2; from 5000 gold
            // upward the cap of 5 applies.
            dynamicCooldownBonus = (float)(GoldManager.Instance.currentGold * coolSpeedBonusPerGold * 0.01);

            if (dynamicCooldownBonus >= 5) dynamicCooldownBonus = 5;
            // Overwriting an existing key keeps a single entry for this commander instead of
            // adding a second one.
            if (dynamicCooldownBonuses.ContainsKey("commander2"))
            {
                dynamicCooldownBonuses["commander2"] = dynamicCooldownBonus;
            }
            else
            {
                dynamicCooldownBonuses.Add("commander2", dynamicCooldownBonus);
            }
        }
    }

    protected override void CommanderSpecialSkill()
    {
        HandManager.instance.AddSkillPreCastOnCursor(skillPreCastPrefab);
    }





}

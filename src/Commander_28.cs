/*
 * Each skill use cycles the commander through three modes. Mode 1 drops a fireball on a random
 * enemy every ten seconds of game time. Mode 2 has no effect in this class's update and only shows
 * mode2_bonus in its text. Mode 3 adds parts every second. In GameScene, start copies the basic
 * values into the working fields, sets mode 1 and its icon. Each skill use advances 1→2→3→1, swaps
 * the icon and refreshes the description, which is also refreshed every two unscaled seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Commander_28 : Commander
{
    public UnityEngine.Sprite skillIcon_1;
    public UnityEngine.Sprite skillIcon_2;
    public UnityEngine.Sprite skillIcon_3;
    /// <summary>
    /// Selects which timed effect runs in update and which text is shown. Only 1, 2 and 3 are
    /// handled.
    /// </summary>
    public int mode = 1;
    public int mode1_atk_basic;
    public float mode2_bonus_basic;
    public int mode3_addParts_basic;

    [UnityEngine.HideInInspector]
    public int mode1_atk;
    [UnityEngine.HideInInspector]
    public float mode2_bonus;
    [UnityEngine.HideInInspector]
    public int mode3_addParts;
    [UnityEngine.HideInInspector]
    public float timer;
    [UnityEngine.HideInInspector]
    float fireTimer;
    [UnityEngine.HideInInspector]
    float addPartTimer;

    public AudioClip skillSound;

    public Commander_28_Fireball fireball;

    protected override void CommanderSpecialStart()
    {
        if (SceneManager.GetActiveScene().name != "GameScene")
        {
            return;
        }
        mode1_atk = mode1_atk_basic;
        mode2_bonus = mode2_bonus_basic;
        mode3_addParts = mode3_addParts_basic;
        mode = 1;
        CommanderManager.instance.skillIcon.sprite = skillIcon_1;
    }

    protected override void CommanderSpecialUpdate()
    {
        timer += Time.unscaledDeltaTime;
        if (timer >= 2f)
        {
            timer = 0;
            UpdateSkillDescContent();
        }

        if (mode == 1)
        {
            // fireTimer and addPartTimer use scaled deltaTime, so they stop while time is paused.
            // Neither is reset on a mode change, so a returning mode resumes its partial count.
            fireTimer += Time.deltaTime;
            if (fireTimer >= 10f)
            {
                fireTimer = 0f;
                int enemyCount = UnitManager.instance.enemyUnitList.Count;
                if (enemyCount > 0)
                {
                    // The int Random.Range excludes enemyCount, so the index is always in range. A
                    // null entry spawns nothing, and the full ten-second wait starts again.
                    int randomIndex = UnityEngine.Random.Range(0, enemyCount);
                    Unit targetEnemy = UnitManager.instance.enemyUnitList[randomIndex];
                    if (targetEnemy != null)
                    {
                        var ball = Instantiate(fireball, targetEnemy.transform.position, Quaternion.identity, null);
                        ball.damage = mode1_atk;
                    }
                }
            }
        }
        if(mode == 3)
        {
            addPartTimer += Time.deltaTime;
            if(addPartTimer >= 1f)
            {
                addPartTimer = 0f;
                PartsManager.instance.AddParts(mode3_addParts);
            }
        }
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {
        if (mode == 1)
        {
            skillDescription_current = LanguageDynamic.CombineText("SkillDesc_28_1", mode1_atk);
        }
        if (mode == 2)
        {
            // The bonus is stored as a fraction, so 0.15 shows as 15.
            skillDescription_current = LanguageDynamic.CombineText("SkillDesc_28_2", mode2_bonus * 100f);
        }
        if (mode == 3)
        {
            skillDescription_current = LanguageDynamic.CombineText("SkillDesc_28_3", mode3_addParts);
        }
        // The trait text lists all three mode values at once, whichever mode is active.
        CommanderManager.instance.traitText.text = LanguageDynamic.CombineText("TalentDesc_28_0", mode1_atk, mode2_bonus * 100, mode3_addParts);
    }

    protected override void CommanderSpecialSkill()
    {
        // The else-if chain makes exactly one step per use. A mode outside 1 to 3 matches no
        // branch and stays unchanged, while the text, sound and skill-used call still run.
        if (mode == 1)
        {
            mode = 2;
            CommanderManager.instance.skillIcon.sprite = skillIcon_2;
        }
        else if (mode == 2)
        {
            mode = 3;
            CommanderManager.instance.skillIcon.sprite = skillIcon_3;
        }
        else if(mode == 3)
        {
            mode = 1;
            CommanderManager.instance.skillIcon.sprite = skillIcon_1;
        }
        UpdateSkillDescContent();
        AudioManager.Instance.PlayUISound(skillSound, 1, true);
        CommanderManager.instance.CommanderSkillUsed();
    }
}

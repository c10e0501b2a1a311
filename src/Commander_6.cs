/*
 * Shows a kill counter from the commander manager and runs a timed buff. AddBuff extends the
 * remaining time, shows the timer and effect, and drops every army unit that is not luggage to 1
 * HP. In GameScene, start binds the manager's texts and effect, which update then uses. Each
 * update rewrites the kill text and counts the buff down, hiding the timer and effect once time
 * runs out.
 */
using TMPro;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Commander_6 : Commander
{
    public float buffTime;
    public bool hasBuff;
    public float buffRemaingTime;
    public GameObject effect;

    public TextMeshProUGUI killText;
    public TextMeshProUGUI timeText;
    public AudioClip skillSound;
    string killLabel;

    public CommanderManager commanderManager;

    protected override void CommanderSpecialStart()
    {
        if (SceneManager.GetActiveScene().name != "GameScene")
        {
            return;
        }
        commanderManager = CommanderManager.instance;
        killText = commanderManager.killText_6;
        timeText = commanderManager.timeText_6;
        effect = commanderManager.skillEffect_6;
        killLabel = LanguageDynamic.CombineText ("Commander_6_Kill");
        commanderManager.killCount_6 = 0;
        killText.gameObject.SetActive(true);
        timeText.gameObject.SetActive(false);
        effect.SetActive(false);
        hasBuff = false;
        buffRemaingTime = 0;
    }

    protected override void CommanderSpecialUpdate()
    {
        killText.text = killLabel + " " + commanderManager.killCount_6.ToString() + "/" + commanderManager.needKillCount_6.ToString();
        if(buffRemaingTime > 0)
        {
            hasBuff = true;
            buffRemaingTime -= Time.deltaTime;
            // The remaining time is shown rounded to whole seconds, so 2.6 shows as 3.
            timeText.text = Mathf.RoundToInt(buffRemaingTime).ToString();
        }
        else
        {
            timeText.gameObject.SetActive(false);
            hasBuff = false;
            effect.SetActive(false);
        }
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {

    }

    public void AddBuff()
    {
        AudioManager.Instance.PlayUISound(skillSound, 1);
        // Time is added rather than set, so using the buff while active stacks: 3 seconds left
        // plus a buffTime of 10 gives 13.
        buffRemaingTime += buffTime;
        timeText.gameObject.SetActive(true);
        effect.SetActive(true);
        foreach(var unit in UnitManager.instance.armyUnitList)
        {
            if(unit != null)
            {
                // Units already at 1 HP or lower, and luggage units, are left as they are.
                if(unit.currentHP > 1  && !unit.isLuggage)
                {
                    unit.currentHP = 1;
                    unit.UpdateHealthBar();
                }
            }
        }
    }

    protected override void CommanderSpecialSkill()
    {
        AddBuff();
        CommanderManager.instance.CommanderSkillUsed();
    }
}

/*
 * A commander whose skill hacks every living enemy tower and the enemy base for 30, and adds 30
 * seconds to a countdown shown by CommanderManager. CommanderSpecialUpdate writes the rounded
 * remaining time into the label, then counts it down and hides the label when it runs out.
 */
using UnityEngine;
using UnityEngine.Localization.Components;

public class Commander_24 : Commander
{
    public AudioClip skillSound;

    float hackTime;

    protected override void CommanderSpecialStart()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameScene") return;
        hackTime = 0;
    }

    protected override void CommanderSpecialUpdate()
    {
        if (hackTime > 0)
        {
            // The label is written before the subtraction, so the last value shown is what
            // remained at the start of the final frame.
            CommanderManager.instance.hackTime.text = LanguageDynamic.CombineText("Main_HackTime") + Mathf.RoundToInt(hackTime).ToString();

            hackTime -= Time.deltaTime;
            // The countdown hides once the hack has run out.
            if (hackTime <= 0)
            {
                CommanderManager.instance.hackTime.gameObject.SetActive(false);
            }
        }
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {
    }

    protected override void CommanderSpecialSkill()
    {
        AudioManager.Instance.PlayUISound(skillSound, 1.0f, true);
        CommanderManager.instance.CommanderSkillUsed();

        // Casts stack: casting with 10 seconds left gives 40.
        hackTime += 30;
        CommanderManager.instance.hackTime.gameObject.SetActive(true);

        if (GameManager.Instance.enemyTower.Count > 0)
        {
            foreach (var item in GameManager.Instance.enemyTower)
            {
                // Destroyed or dead towers are skipped, so only standing ones start being hacked.
                if (item != null && item.currentHP > 0)
                {
                    item.GetComponent<EnemyTower>().StartBeingHacked(30);
                }
            }
        }
        if (GameManager.Instance.enemyBase != null && GameManager.Instance.enemyBase.currentHP > 0)
        {
            GameManager.Instance.enemyBase.GetComponent<EnemyBase>().StartBeingHacked(30);
        }
    }
}

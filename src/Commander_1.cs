/*
 * Implements a gamble skill and a timed levelling track for one commander. CommanderSpecialSkill
 * rolls against currentDoubleProb: a win doubles the current gold and lowers the chance by 10, and
 * a loss removes half the gold and raises the chance by 5. Either outcome also spawns a UI effect
 * and plays two sounds. In GameScene the manual level-up button and cost text are hidden, and
 * CommanderSpecialUpdate fills the level slider and calls LevelUp each time the per-level time in
 * timeOnLevel elapses.
 */
using System.Collections.Generic; // Added for List
using System.Collections;       // Added for IEnumerator
using UnityEngine;
using UnityEngine.Localization.Components;

public class Commander_1:Commander
{
    private float timer;
    public string canvasName; // Canvas的名称
    public string targetChildName; // 要找到坐标的子节点名称
    public GameObject winEffect;
    public GameObject loseEffect;
    public AudioClip winSound;
    public AudioClip winSound2;
    public AudioClip loseSound;
    public AudioClip loseSound2;
    /// <summary>
    /// Win chance in percent, which the skill keeps between 0 and 100; it is reset from
    /// basicDoubleProb at start.
    /// </summary>
    public int currentDoubleProb;
    /// <summary>
    /// Seconds needed for each level, indexed by currentLevel, so it needs an entry for every level
    /// below maxLevel.
    /// </summary>
    public List<float> timeOnLevel = new List<float>();
    public int basicDoubleProb = 75;
    protected override void CommanderSpecialStart()
    {
        // These resets run before the scene check, so they apply in every scene.
        currentDoubleProb = basicDoubleProb;
        timer = 0;

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameScene") return;

        LevelManager.instance.lvUpButton.SetActive(false);
        LevelManager.instance.slider.gameObject.SetActive(true);
        LevelManager.instance.costText.gameObject.SetActive(false);
    }

    protected override void CommanderSpecialUpdate()
    {
        if (LevelManager.instance.currentLevel < LevelManager.instance.maxLevel)
        {
            timer += Time.deltaTime; // 累加时间
            // Example: with timeOnLevel[0] = 30, the slider shows 0.5 after 15 seconds.
            LevelManager.instance.slider.value = timer / timeOnLevel[LevelManager.instance.currentLevel];

            if (timer >= timeOnLevel[LevelManager.instance.currentLevel])
            {
                LevelManager.instance.LevelUp();
                timer = 0f;
                // Once LevelUp has brought the level to maxLevel, the outer check stops the timer,
                // so the now idle slider is hidden.
                if (LevelManager.instance.currentLevel >= LevelManager.instance.maxLevel)
                {
                    LevelManager.instance.slider.gameObject.SetActive(false);
                }
            }
        }
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {
        skillDescription_current = LanguageDynamic.CombineText("SkillDesc_1", currentDoubleProb.ToString());

    }

    protected override void CommanderSpecialSkill()
    {
        // Random.Range with ints returns 0 to 99, so a chance of 75 wins on 76 of the 100
        // outcomes; isNew forces a win.
        if (Random.Range(0, 100) <= currentDoubleProb || isNew)
        {
            int goldWon = GoldManager.Instance.currentGold;
            // Adding the whole current balance doubles it, e.g. 400 becomes 800.
            GoldManager.Instance.AddGold(goldWon, true);
            ShowWinUI();
            if (AudioManager.Instance != null)
            {
                AudioManager.Instance.PlayUISound(winSound, 1.0f, true);
                AudioManager.Instance.PlayUISound(winSound2, 1.0f, true);
            }

            // Example: 75 drops to 65 after a win; any chance under 10 goes to 0 rather than below
            // it.
            if (currentDoubleProb >= 10)
            {
                currentDoubleProb -= 10;
            }
            else
            {
                currentDoubleProb = 0;
            }
        }
        else
        {
            // Integer division rounds down, so a balance of 7 loses 3.
            int goldLost = GoldManager.Instance.currentGold / 2;
            GoldManager.Instance.SubGold(goldLost, true);
            ShowLoseUI();
            if (AudioManager.Instance != null)
            {
                AudioManager.Instance.PlayUISound(loseSound, 1.0f, true);
                AudioManager.Instance.PlayUISound(loseSound2, 1.0f, true);
            }

            // Example: 75 rises to 80 after a loss; 96 and above go straight to 100.
            if (currentDoubleProb <= 95)
            {
                currentDoubleProb += 5;
            }
            else
            {
                currentDoubleProb = 100;
            }
        }
        // Called after the chance has changed, so the refreshed tooltip text can reflect the new
        // percentage.
        CommanderManager.instance.CommanderSkillUsed();
        CommanderManager.instance.UpdateSkillDescTipsText();
    }

    /// <summary>
    /// Finds the canvas by name on every call and places winEffect under targetChildName. Any
    /// missing piece logs an error and skips only the effect; the gold has already changed.
    /// </summary>
    private void ShowWinUI()
    {
        GameObject canvasObject = GameObject.Find(canvasName);

        if (canvasObject == null)
        {
            Debug.LogError("未找到Canvas对象: " + canvasName);
            return;
        }

        Canvas canvas = canvasObject.GetComponent<Canvas>();
        if (canvas == null)
        {
            Debug.LogError("Canvas对象上没有Canvas组件: " + canvasName);
            return;
        }

        Transform targetChild = canvas.transform.Find(targetChildName);

        if (targetChild == null)
        {
            Debug.LogError("目标子节点未找到: " + targetChildName);
            return;
        }

        GameObject newEffect = Instantiate(winEffect, targetChild.position, targetChild.rotation);
        // Reparenting keeps the world pose, so the local scale, position and rotation are reset
        // afterwards to sit exactly on the child's origin.
        newEffect.transform.parent = targetChild.transform;
        newEffect.transform.localScale = Vector3.one;
        newEffect.transform.localPosition = Vector3.zero;
        newEffect.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Same lookup as ShowWinUI, but spawns loseEffect instead.
    /// </summary>
    private void ShowLoseUI()
    {
        GameObject canvasObject = GameObject.Find(canvasName);

        if (canvasObject == null)
        {
            Debug.LogError("未找到Canvas对象: " + canvasName);
            return;
        }

        Canvas canvas = canvasObject.GetComponent<Canvas>();
        if (canvas == null)
        {
            Debug.LogError("Canvas对象上没有Canvas组件: " + canvasName);
            return;
        }

        Transform targetChild = canvas.transform.Find(targetChildName);

        if (targetChild == null)
        {
            Debug.LogError("目标子节点未找到: " + targetChildName);
            return;
        }

        GameObject newEffect = Instantiate(loseEffect, targetChild.position, targetChild.rotation);
        newEffect.transform.parent = targetChild.transform;
        newEffect.transform.localScale = Vector3.one;
        newEffect.transform.localPosition = Vector3.zero;
        newEffect.transform.localRotation = Quaternion.identity;
    }


}

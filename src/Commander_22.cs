/*
 * A commander that records the parts amount and parts limit once a second, and whose skill rewinds
 * both to their values from about sixty seconds of game time earlier. CommanderSpecialUpdate
 * appends a ValueGroup each tick and looks up the record stamped sixty seconds before the current
 * time. It keeps that record as the target and shows it in a dedicated label. The skill plays an
 * effect and a sound, records its use and then writes the target values into PartsManager. The
 * same tick also applies two one-off gold changes: a gain early in the game and a loss after ten
 * minutes.
 */
using System.Collections.Generic; // Added for List
using System.Collections;       // Added for IEnumerator
using UnityEngine;
using TMPro;

public class Commander_22 : Commander
{
    public AudioClip skillSound;
    public string canvasName; // Canvas的名称
    public string targetChildName; // 要找到坐标的子节点名称
    public GameObject skillEffect;

    private bool passiveEffectDone_1;
    private bool passiveEffectDone_2;

    private float recordTimer;
    /// <summary>
    /// Targets default to 100 and 300 until a record sixty seconds old exists.
    /// </summary>
    private int targetPartsValue;
    private int targetPartsLimitValue;
    protected override void CommanderSpecialStart()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameScene") return;

        recordTimer = 0;
        targetPartsValue = 100;
        targetPartsLimitValue = 300;
        passiveEffectDone_1 = false;
        passiveEffectDone_2 = false;
    }

    protected override void CommanderSpecialUpdate()
    {
        recordTimer += Time.deltaTime;
        if (recordTimer >= 1f)
        {
            // Resetting to 0 drops any overshoot, so ticks fall slightly more than a second apart.
            recordTimer = 0f;


            ValueGroup record;
            record = new ValueGroup();

            record.time = Mathf.CeilToInt(GameManager.Instance.gameTimer);
            record.partValue = PartsManager.instance.currentPartsAmount;
            record.partlimitValue = PartsManager.instance.currentPartsLimit;

            valueRecords.Add(record);

            if (GameManager.Instance.gameTimer > 60)
            {
                // Example: a gameTimer of 75.3 rounds up to 76, so the record stamped 16 is
                // sought; when no record carries that stamp, the previous target is kept.
                int targetTime = Mathf.CeilToInt(GameManager.Instance.gameTimer) - 60;

                // The list keeps every record and is scanned in full on each tick; if two records
                // share a stamp, the later one wins.
                foreach (var item in valueRecords)
                {
                    if (item.time == targetTime)
                    {
                        targetPartsValue = item.partValue;
                        targetPartsLimitValue = item.partlimitValue;
                    }
                }
            }

            CommanderManager.instance.Commander_22_valuesText.gameObject.SetActive(true);

            CommanderManager.instance.Commander_22_valuesText.text = "<sprite=7>" + targetPartsValue.ToString() + "/" + targetPartsLimitValue.ToString();

            // Each flag makes its gold change happen only once: +1000 as soon as the timer passes
            // one second, and -1000 once it passes 600.
            if (GameManager.Instance.gameTimer > 1 && passiveEffectDone_1 == false)
            {
                passiveEffectDone_1 = true;
                GoldManager.Instance.AddGold(1000, true);
            }
            if (GameManager.Instance.gameTimer > 600 && passiveEffectDone_2 == false)
            {
                passiveEffectDone_2 = true;
                GoldManager.Instance.SubGold(1000, true);
            }
        }
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {
    }

    protected override void CommanderSpecialSkill()
    {
        ShowSkillEffect();
        AudioManager.Instance.PlayUISound(skillSound, 0.3f, true);

        CommanderManager.instance.CommanderSkillUsed();

        PartsManager.instance.currentPartsAmount = targetPartsValue;
        PartsManager.instance.currentPartsLimit = targetPartsLimitValue;
    }

     List<ValueGroup> valueRecords = new List<ValueGroup>();

    public class ValueGroup
    {
        public int time;
        public int partValue;
        public int partlimitValue;
    }

    private void ShowSkillEffect()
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

        GameObject newEffect = Instantiate(skillEffect, targetChild.position, targetChild.rotation);
        newEffect.transform.parent = targetChild.transform;
        newEffect.transform.localScale = Vector3.one;
        newEffect.transform.localPosition = new Vector3(186, 516, 0);
        newEffect.transform.localRotation = Quaternion.identity;
    }


}

/*
 * Reactivates a supply package at a random second within each following game minute, and its skill
 * places a pre-cast object on the cursor. In GameScene, start schedules the first trigger. Each
 * update compares the game timer with nextTriggerTime. Once that time is reached, it re-enables
 * the package if it is inactive, resets it, restarts its life timer and schedules the next
 * trigger.
 */
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.WSA;

public class Commander_25 : Commander
{
    public GameObject skillPreCastPrefab;
    //bait
    public Unit bait;
    private float nextTriggerTime; // 下次触发的时间
    private int currentMinute; // 当前分钟
    private int randomSecond; // 当前分钟内的随机秒数

    protected override void CommanderSpecialStart()
    {
        if (SceneManager.GetActiveScene().name != "GameScene")
        {
            return;
        }
        CalculateNextTriggerTime(); // 初始化下次触发时间
    }

    protected override void CommanderSpecialUpdate()
    {
        // 检查当前游戏时间
        float currentTime = GameManager.Instance.gameTimer;

        // 如果当前时间达到或超过了下次触发时间
        if (currentTime >= nextTriggerTime)
        {
            Debug.Log("触发" + currentTime);
            // 激活补给包
            if(!CommanderManager.instance.package.gameObject.activeSelf)
            {
                CommanderManager.instance.package.gameObject.SetActive(true);
                CommanderManager.instance.package.ResetPackage();
                CommanderManager.instance.package.lifeTimer = 0f;
            }

            // 计算下一次触发时间
            CalculateNextTriggerTime();
        }
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {

    }

    protected override void CommanderSpecialSkill()
    { 
        HandManager.instance.AddSkillPreCastOnCursor(skillPreCastPrefab);
    }

    // 计算下次触发时间
    private void CalculateNextTriggerTime()
    {
        float currentTime = GameManager.Instance.gameTimer;
        // Example: at gameTimer 130, currentMinute is 2, and with randomSecond 17 the next trigger
        // is 3 * 60 + 17 = 197. The int Random.Range excludes 60, so the trigger always falls
        // inside the next full minute.
        currentMinute = Mathf.FloorToInt(currentTime / 60f); // 当前分钟数
        randomSecond = UnityEngine.Random.Range(0, 60); // 随机生成当前分钟内的秒数

        // 计算下次触发的时间（当前分钟 + 随机秒数）
        nextTriggerTime = (currentMinute + 1) * 60 + randomSecond;

        // 调试信息
        Debug.Log($"下一次触发在第 {currentMinute + 1} 分钟的第 {randomSecond} 秒");
    }
}

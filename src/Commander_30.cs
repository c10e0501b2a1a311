/*
 * Buys reward gear parts with parts at a doubling price. Each use pays currentCost, doubles it,
 * increments the game's reward counter and shows the updated count.
 */
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Commander_30 : Commander
{
    public int basicCost;
    [HideInInspector]
    public int currentCost;
    public AudioClip skillSound;
    protected override void CommanderSpecialStart()
    {
        if (SceneManager.GetActiveScene().name != "GameScene")
        {
            return;
        }
        currentCost = basicCost;
    }

    protected override void CommanderSpecialUpdate()
    {
        
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {
        skillDescription_current = LanguageDynamic.CombineText("SkillDesc_30", currentCost);
    }

    protected override void CommanderSpecialSkill()
    {
        // A shortfall plays the error sound and leaves the cost and reward count unchanged.
        if(PartsManager.instance.currentPartsAmount < currentCost)
        {
            AudioManager.Instance.PlayErrorSound();
            return;
        }
        PartsManager.instance.SubParts(currentCost, true);
        // The price grows geometrically: with basicCost 50, successive uses cost 50, 100, 200 and
        // 400. The cost returns to basicCost only in start.
        currentCost += currentCost;
        GameManager.Instance.rewardGearPart++;
        CommanderManager.instance.rewardGearPartsText.gameObject.SetActive(true);
        CommanderManager.instance.rewardGearPartsText.text = LanguageDynamic.CombineText("Main_RewardGearParts", GameManager.Instance.rewardGearPart);
        UpdateSkillDescContent();

        AudioManager.Instance.PlayUISound(skillSound, 1, true);
        CommanderManager.instance.CommanderSkillUsed();
    }
}

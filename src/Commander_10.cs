/*
 * A commander whose skill grants one copy of each of the four buildings on the shop cards as
 * rewards and then refreshes the shop; in GameScene it swaps the normal level-up button and cost
 * text for levelUpBtn_Fake.
 */
using UnityEngine;

public class Commander_10:Commander
{
    public AudioClip skillSound;
    protected override void CommanderSpecialStart()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameScene") return;

        LevelManager.instance.lvUpButton.SetActive(false);
        LevelManager.instance.costText.gameObject.SetActive(false);
        LevelManager.instance.levelUpBtn_Fake.SetActive(true);
    }

    protected override void CommanderSpecialUpdate()
    {
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {
    }

    protected override void CommanderSpecialSkill()
    {
        AudioManager.Instance.PlayUISound(skillSound, 0.7f);
        CommanderManager.instance.CommanderSkillUsed();
        // The rewards are read before RefreshShop, so they match the cards the player saw when
        // casting.
        RewardCardManager.Instance.AddRewardBuilding(CardShopManager.instance.card1.building,1);
        RewardCardManager.Instance.AddRewardBuilding(CardShopManager.instance.card2.building, 1);
        RewardCardManager.Instance.AddRewardBuilding(CardShopManager.instance.card3.building, 1);
        RewardCardManager.Instance.AddRewardBuilding(CardShopManager.instance.card4.building, 1);

        CardShopManager.instance.RefreshShop();

    }
}

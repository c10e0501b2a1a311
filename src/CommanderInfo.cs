/*
 * Fills a detail panel from the assigned commander: localized name, skill and talent texts,
 * cooldown and charge count, skill icon, and four preview cards for its special buildings 2 to 5.
 * CommanderButton.ViewCommander sets commander and then calls updateUI. Start draws only when a
 * commander is already assigned.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CommanderInfo : MonoBehaviour
{
	public Commander commander;

	public TextMeshProUGUI nameText;

	public TextMeshProUGUI SkillNameText;

	public TextMeshProUGUI skillDescriptionText;

	public TextMeshProUGUI talentDescriptionText;

	public TextMeshProUGUI skillCDText;

	public TextMeshProUGUI skillStorageText;

	public Image skillIcon;

	public TextMeshProUGUI levelText;

	public Slider expSlider;

	public TextMeshProUGUI expText;

	public Card card_1;

	public Card card_2;

	public Card card_3;

	public Card card_4;

	public GameObject commanderLockUI;

	public TextMeshProUGUI unlockConditionText;

	public TextMeshProUGUI unlockProgressText;

	private void Start()
	{
		if (commander != null)
		{
			updateUI();
		}
	}

	public void updateUI()
	{
		nameText.text = LanguageDynamic.CombineText(commander.commanderNameKey);
		SkillNameText.text = LanguageDynamic.CombineText(commander.skillNameKey);
		skillDescriptionText.text = LanguageDynamic.CombineText(commander.skillDescriptionKey_Basic);
		talentDescriptionText.text = LanguageDynamic.CombineText(commander.talentDescKey);
		// The cooldown is shown in seconds, so 12 becomes "12s".
		skillCDText.text = commander.skillCoolDown + "s";
		skillStorageText.text = commander.skillMaxCount.ToString();
		skillIcon.sprite = commander.skillIcon.sprite;
		card_1.building = commander.specialBuilding_2;
		card_2.building = commander.specialBuilding_3;
		card_3.building = commander.specialBuilding_4;
		card_4.building = commander.specialBuilding_5;
		card_1.RefreshCard();
		card_2.RefreshCard();
		card_3.RefreshCard();
		card_4.RefreshCard();
		// An unlocked commander hides the lock overlay and skips the achievement lookup.
		if (commander.isUnlock)
		{
			commanderLockUI.gameObject.SetActive(value: false);
			return;
		}
		commanderLockUI.gameObject.SetActive(value: true);
		// The achievement is dereferenced directly, so it must exist here. Its text key gives the
		// unlock condition, and the progress text is left blank.
		AchievementManager.GameAchievement achievementByID = AchievementManager.instance.GetAchievementByID(commander.unlockNeedAchievementID);
		unlockConditionText.text = LanguageDynamic.CombineText(achievementByID.textKey);
		unlockProgressText.text = "";
	}
}

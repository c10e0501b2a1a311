/*
 * Shows one commander in the selection list: its sprite, lock overlay, and optional heat and new
 * markers with their tips. CheckCommanderUnlock derives the unlock state from the commander's
 * required achievement, restores the new flag from SaveData and then redraws. SelectCommander
 * makes this commander current in CommanderSelection. When the gear panel is open, it reopens the
 * storage type that was already chosen, so the panel lists this commander's gear.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CommanderButton : MonoBehaviour
{
	public Commander commander;

	public TextMeshProUGUI nameText;

	public Image image;

	public GameObject outLine;

	public GameObject lockUI;

	public bool isDisplayButton;

	public CommanderInfo commanderInfo;

	public bool showHeatIcon = true;

	public GameObject outline_Heat;

	public bool showNewIcon = true;

	public GameObject outline_New;

	public ButtonTipManager buttonTipManager;

	public ButtonTipManager_2 buttonTipManager_2;

	private void Start()
	{
		UpdateUI();
	}

	public void CheckCommanderUnlock()
	{
		AchievementManager.GameAchievement achievementByID = AchievementManager.instance.GetAchievementByID(commander.unlockNeedAchievementID);
		// A commander whose achievement ID is not found counts as unlocked.
		if (achievementByID != null)
		{
			if (achievementByID.isCompleted)
			{
				commander.isUnlock = true;
			}
			else
			{
				commander.isUnlock = false;
				// This isNew value is overwritten by the saved value below; only the first log
				// line sees it.
				commander.isNew = true;
			}
		}
		else
		{
			commander.isUnlock = true;
		}
		Debug.Log(commander.id + "号指挥官目前状态" + commander.isNew);
		commander.isNew = SaveData.instance.GetCommanderByID(commander.id).isNew;
		Debug.Log(commander.id + "号指挥官读档之后状态" + commander.isNew);
		// Commander 2 never shows as new, whatever the save holds.
		if (commander.id == 2)
		{
			commander.isNew = false;
		}
		UpdateUI();
	}

	public void SelectCommander()
	{
		CommanderSelection.instance.SetCommander(commander);
		GearUIManager.instance.UpdateSlotUI();
		if (GearUIManager.instance.panel.gameObject.activeSelf)
		{
			// Closing first and then reopening the same type rebuilds the storage list for the
			// newly set commander.
			GearUIManager.instance.CloseStorage();
			if (GearUIManager.instance.currentChosenType == 1)
			{
				GearUIManager.instance.OpenStorage_Type1();
			}
			if (GearUIManager.instance.currentChosenType == 2)
			{
				GearUIManager.instance.OpenStorage_Type2();
			}
			if (GearUIManager.instance.currentChosenType == 3)
			{
				GearUIManager.instance.OpenStorage_Type3();
			}
		}
	}

	public void ViewCommander()
	{
		if (commanderInfo != null)
		{
			commanderInfo.commander = commander;
			commanderInfo.updateUI();
		}
	}

	public void UpdateUI()
	{
		if (!(commander != null))
		{
			return;
		}
		image.sprite = commander.image.sprite;
		if (commander.isUnlock)
		{
			lockUI.gameObject.SetActive(value: false);
			if (commander.isHeat)
			{
				if (showHeatIcon && outline_Heat != null)
				{
					outline_Heat.gameObject.SetActive(value: true);
				}
				if (buttonTipManager != null)
				{
					buttonTipManager.canShowTip = true;
				}
			}
			else
			{
				if (outline_Heat != null)
				{
					outline_Heat.gameObject.SetActive(value: false);
				}
				if (buttonTipManager != null)
				{
					buttonTipManager.canShowTip = false;
				}
			}
			if (commander.isNew)
			{
				if (showNewIcon && outline_New != null)
				{
					outline_New.gameObject.SetActive(value: true);
				}
				if (buttonTipManager_2 != null)
				{
					buttonTipManager_2.canShowTip = true;
				}
				// Returning here keeps the new-marker branch from reaching the hide code below.
				return;
			}
			if (outline_New != null)
			{
				outline_New.gameObject.SetActive(value: false);
			}
			if (buttonTipManager_2 != null)
			{
				buttonTipManager_2.canShowTip = false;
			}
		}
		else
		{
			// A locked commander shows only the lock overlay. Both markers and both tips are
			// turned off, even if heat or new is set.
			lockUI.gameObject.SetActive(value: true);
			if (outline_Heat != null)
			{
				outline_Heat.gameObject.SetActive(value: false);
			}
			if (buttonTipManager != null)
			{
				buttonTipManager.canShowTip = false;
			}
			if (outline_New != null)
			{
				outline_New.gameObject.SetActive(value: false);
			}
			if (buttonTipManager_2 != null)
			{
				buttonTipManager_2.canShowTip = false;
			}
		}
	}
}

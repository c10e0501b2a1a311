/*
 * Fills one relic choice slot with the relic's localized name, icon and description, and shows a
 * preview card of its display building while hovered. UpdateButtonDisplay sets the text and then
 * resolves the building prefab through a per-button cache, so OnPointerEnter and OnPointerExit
 * toggle the card only when that lookup found a Building. SelectRelic applies the choice and
 * lowers LevelManager's remaining count. It then either hides the choose button or rolls a new set
 * of relics.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChooseRelicBtn : MonoBehaviour
{
	public Relic relic;

	public TextMeshProUGUI nameText;

	public Image icon;

	public TextMeshProUGUI descText;

	public Card card;

	public bool hasBuildingCard;

	/// <summary>
	/// Maps displayBuildingPath to a loaded prefab. Only prefabs carrying a Building component are
	/// stored, so a repeat display skips Resources.Load.
	/// </summary>
	private Dictionary<string, GameObject> _buildingPrefabCache = new Dictionary<string, GameObject>();

	private void Awake()
	{
		if (card != null)
		{
			card.gameObject.SetActive(value: false);
		}
	}

	public void UpdateButtonDisplay(Relic relic)
	{
		this.relic = relic;
		nameText.text = LanguageDynamic.CombineText(relic.nameKey);
		icon.sprite = relic.icon;
		string text = LanguageDynamic.CombineText(relic.descKey);
		if (relic.canStack && MasteryManager.instance.CheckRelicActive(this.relic.id))
		{
			text += LanguageDynamic.CombineText("Main_RelicStackTip");
		}
		if (relic.rewardBuilding != null)
		{
			text = text + "\n\n" + LanguageDynamic.CombineText("Main_ChooseRelic_RewardBuilding") + LanguageDynamic.CombineText(relic.rewardBuilding.nameKey) + "×" + relic.rewardBuildingCount;
		}
		descText.text = text;
		// Hides any card still visible from the previous relic before the new lookup.
		card.gameObject.SetActive(value: false);
		SetRelicBuildingCard();
	}

	public void OnPointerEnter()
	{
		if (hasBuildingCard)
		{
			card.RefreshCard();
			card.gameObject.SetActive(value: true);
		}
	}

	public void OnPointerExit()
	{
		if (hasBuildingCard)
		{
			card.gameObject.SetActive(value: false);
		}
	}

	private void SetRelicBuildingCard()
	{
		hasBuildingCard = false;
		card.building = null;
		if (string.IsNullOrEmpty(relic.displayBuildingPath))
		{
			return;
		}
		// A cached prefab that has since become null is dropped. This call then leaves no card,
		// and the next display loads the prefab again.
		if (_buildingPrefabCache.TryGetValue(relic.displayBuildingPath, out var buildingPrefab))
		{
			if (buildingPrefab != null)
			{
				card.building = buildingPrefab.GetComponent<Building>();
				hasBuildingCard = card.building != null;
			}
			else
			{
				_buildingPrefabCache.Remove(relic.displayBuildingPath);
			}
		}
		else
		{
			buildingPrefab = Resources.Load<GameObject>("Prefabs/Building/" + relic.displayBuildingPath);
			if (buildingPrefab != null)
			{
				card.building = buildingPrefab.GetComponent<Building>();
				hasBuildingCard = card.building != null;
				if (hasBuildingCard)
				{
					_buildingPrefabCache[relic.displayBuildingPath] = buildingPrefab;
				}
			}
			else
			{
				Debug.LogError("加载失败: " + relic.displayBuildingPath);
			}
		}
		card.isRelicCard = hasBuildingCard;
	}

	public void SelectRelic()
	{
		ChooseRelicPanel.instance.gameObject.SetActive(value: false);
		// With whim 1 active, all three entries of RandomedRelics are applied instead of only this
		// button's relic.
		if (StageManager.instance.CheckWhimActive(1))
		{
			RelicManager.instance.ExecuteRelicEffect(RelicManager.instance.RandomedRelics[0]);
			RelicManager.instance.ExecuteRelicEffect(RelicManager.instance.RandomedRelics[1]);
			RelicManager.instance.ExecuteRelicEffect(RelicManager.instance.RandomedRelics[2]);
		}
		else
		{
			RelicManager.instance.ExecuteRelicEffect(relic);
		}
		// The count is lowered before the check. With one choice left it reaches 0, so the button
		// is hidden and no new relics are rolled.
		LevelManager.instance.relicChooseAvailableTimes--;
		LevelManager.instance.UpdateRelicCountText();
		LevelManager.instance.waitingToChoose = false;
		GameManager.Instance.Continue();
		if (LevelManager.instance.relicChooseAvailableTimes == 0)
		{
			LevelManager.instance.chooseRelicButton.gameObject.SetActive(value: false);
			return;
		}
		LevelManager.instance.chooseRelicButton.gameObject.SetActive(value: true);
		RelicManager.instance.RandomRelics();
	}
}

/*
 * Handles one of three gear slots of the current commander, chosen by slotType 1 to 3. A click
 * toggles GearUIManager's storage: if the panel is already open on this slot's type it closes,
 * otherwise it opens storage for this type. Hovering shows a tip for the matching equipped gear of
 * CommanderSelection's current commander. ShowRareBg picks a rarity frame from the gear's score.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GearSlotButton : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
	public Image image;

	public GameObject image_Empty;

	public GameObject rare_1;

	public GameObject rare_2;

	public GameObject rare_3;

	public GameObject rare_4;

	public GameObject rare_5;

	public int slotType;

	public GameObject arrow;

	public void ClickSlotButton()
	{
		// The hint arrow is hidden on the first click, and this class never shows it again.
		arrow.SetActive(value: false);
		if (GearUIManager.instance.panel.gameObject.activeSelf)
		{
			if (slotType == 1)
			{
				if (GearUIManager.instance.currentChosenType == 1)
				{
					GearUIManager.instance.CloseStorage();
				}
				else
				{
					GearUIManager.instance.OpenStorage_Type1();
				}
			}
			if (slotType == 2)
			{
				if (GearUIManager.instance.currentChosenType == 2)
				{
					GearUIManager.instance.CloseStorage();
				}
				else
				{
					GearUIManager.instance.OpenStorage_Type2();
				}
			}
			if (slotType == 3)
			{
				if (GearUIManager.instance.currentChosenType == 3)
				{
					GearUIManager.instance.CloseStorage();
				}
				else
				{
					GearUIManager.instance.OpenStorage_Type3();
				}
			}
		}
		else
		{
			if (slotType == 1)
			{
				GearUIManager.instance.OpenStorage_Type1();
			}
			if (slotType == 2)
			{
				GearUIManager.instance.OpenStorage_Type2();
			}
			if (slotType == 3)
			{
				GearUIManager.instance.OpenStorage_Type3();
			}
		}
	}

	public void CloseAllRares()
	{
		rare_1.SetActive(value: false);
		rare_2.SetActive(value: false);
		rare_3.SetActive(value: false);
		rare_4.SetActive(value: false);
		rare_5.SetActive(value: false);
	}

	/// <summary>
	/// Only turns a frame on and never clears the others; CloseAllRares does that.
	/// </summary>
	public void ShowRareBg(Gear gear)
	{
		// Relic gear always uses the fifth frame, whatever its score.
		if (gear.isRelicGear)
		{
			rare_5.SetActive(value: true);
			return;
		}
		// Score bands are below 30 for frame 1, 30 up to 50 for frame 2, 50 up to 100 for frame 3,
		// and 100 or more for frame 4. For example, a score of 50 selects frame 3.
		if (gear.gearScore < 30)
		{
			rare_1.SetActive(value: true);
		}
		if (30 <= gear.gearScore && gear.gearScore < 50)
		{
			rare_2.SetActive(value: true);
		}
		if (50 <= gear.gearScore && gear.gearScore < 100)
		{
			rare_3.SetActive(value: true);
		}
		if (100 <= gear.gearScore)
		{
			rare_4.SetActive(value: true);
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (slotType == 1)
		{
			GearUIManager.instance.ShowGearTip(CommanderSelection.instance.currentChosenCommander.currentGear_1);
		}
		if (slotType == 2)
		{
			GearUIManager.instance.ShowGearTip(CommanderSelection.instance.currentChosenCommander.currentGear_2);
		}
		if (slotType == 3)
		{
			GearUIManager.instance.ShowGearTip(CommanderSelection.instance.currentChosenCommander.currentGear_3);
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		GearUIManager.instance.CloseGearTip();
	}
}

/*
 * Plays the hover clip when the pointer enters this button and the click clip on click, both
 * through AudioManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonSound : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerClickHandler
{
	public AudioClip hoverSound;

	public AudioClip clickSound;

	private void PlaySound(AudioClip clip)
	{
		// Does nothing when a clip is unassigned or no AudioManager instance exists.
		if (clip != null && AudioManager.Instance != null)
		{
			AudioManager.Instance.PlayUISound(clip);
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		PlaySound(hoverSound);
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		PlaySound(clickSound);
	}
}

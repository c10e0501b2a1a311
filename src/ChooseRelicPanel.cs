/*
 * Exposes the three relic choice buttons and sets itself as the static instance in Start.
 */
using UnityEngine;

public class ChooseRelicPanel : MonoBehaviour
{
	public ChooseRelicBtn btn1;

	public ChooseRelicBtn btn2;

	public ChooseRelicBtn btn3;

	public static ChooseRelicPanel instance { get; private set; }

	private void Start()
	{
		instance = this;
	}
}

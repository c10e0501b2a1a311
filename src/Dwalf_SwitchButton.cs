/*
 * Toggles a button between its on and off images and passes the new state, with the button's x and
 * y, to CellManager.Instance.Dwalf_SwitchBuildings.
 */
using UnityEngine;

public class Dwalf_SwitchButton : MonoBehaviour
{
    public bool isOn = true;

    public GameObject on_image;
    public GameObject off_image;
    public int x;
    public int y;


    public void OnClick()
    {
        // Each click calls the opposite of the current isOn state, so clicks alternate TurnOff and
        // TurnOn.
        if (isOn)
            TurnOff();
        else
            TurnOn();
    }

    public void TurnOn()
    {
        isOn = true;

        on_image.SetActive(true);
        off_image.SetActive(false);

        CellManager.Instance.Dwalf_SwitchBuildings(x, y, true);
    }

    public void TurnOff()
    {
        isOn = false;

        on_image.SetActive(false);
        off_image.SetActive(true);

        CellManager.Instance.Dwalf_SwitchBuildings(x, y, false);
    }

    void Update()
    {

    }
}

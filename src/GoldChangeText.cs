/*
 * Shows a gold gain in yellow or a loss in red, one at a time, and hides both once a one-second
 * timer runs out.
 */
using TMPro;
using UnityEngine;

public class GoldChangeText : MonoBehaviour
{
    public float lifeTime = 1;
    private float timer = 1;
    public TextMeshProUGUI redText;
    public TextMeshProUGUI yellowText;
    public static GoldChangeText instance { get; private set; }
    void Awake()
    {
        instance = this;
    }
    void Update()
    {
        // Unscaled time keeps the countdown running while the game is paused with timeScale at 0;
        // the timer starts at 1, so both texts hide about a second after load.
        timer -= Time.unscaledDeltaTime;


        if (timer <= 0)
        {
            timer = 0;

            yellowText.gameObject.SetActive(false);
            redText.gameObject.SetActive(false);
        }
    }
    public void setRedText(int number)
    {
        timer = 1f;
        yellowText.gameObject.SetActive(false);
        redText.gameObject.SetActive(true);
        redText.text = "-" + number.ToString() + "<sprite=0>";

    }
    public void setYellowText(int number)
    {
        timer = 1f;
        redText.gameObject.SetActive(false);
        yellowText.gameObject.SetActive(true);

        yellowText.text = "+" + number.ToString() + "<sprite=0>";
    }
}

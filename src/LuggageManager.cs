/*
 * Runs a one-shot countdown with its own visuals. Start hides the effect, alert and light, sets
 * the lifetime to 360 when StageManager reports whim 10 active, and writes the idle texts.
 * LuggageBegin turns the visuals on, plays the alert sound and arms the timer, which Update
 * advances every frame while showing the remaining seconds. When the timer reaches the lifetime,
 * LuggageOver turns the visuals off and marks the countdown done. After that, UpdateText no longer
 * rewrites the tip.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LuggageManager : MonoBehaviour
{
    public TextMeshProUGUI text;
    public TextMeshProUGUI tipText;
    public bool isluggageAlive;
    public bool isluggageDone;
    public float luggageLifeTime;
    public int luggageLeft = 1;
    private float luggagerTimer;
    private string timeText;
    public GameObject effect;
    public GameObject Light;
    public GameObject alert;
    public AudioClip alertSound;
    void Start()
    {
        luggageLeft = 1;
        effect.SetActive(false);
        alert.SetActive(false);
        Light.SetActive(false);

        if (StageManager.instance.CheckWhimActive(10))
        {
            luggageLifeTime = 360;
        }

        text.text = LanguageDynamic.CombineText("Main_Luggage_NotTriggererd");
        tipText.text = LanguageDynamic.CombineText("Main_LuggageTip", Mathf.RoundToInt(luggageLifeTime));
    }

    // Update is called once per frame
    void Update()
    {
        if (isluggageAlive)
        {
            luggagerTimer += Time.deltaTime;
            // Remaining time is rounded to whole seconds. For example, a lifetime of 360 with
            // 100.4 s elapsed shows 260. timeText is filled in LuggageBegin, which is what sets
            // isluggageAlive.
            text.text = timeText + " <color=#83FF86>" + Mathf.RoundToInt(luggageLifeTime - luggagerTimer).ToString() + "</color>"; ;

            if (luggagerTimer >= luggageLifeTime)
            {
                // LuggageOver clears isluggageAlive, so Update stops counting after this frame.
                LuggageOver();
            }
        }
    }

    public void LuggageBegin()
    {
        isluggageAlive = true;
        luggageLeft -= 1;
        timeText = LanguageDynamic.CombineText("Main_Luggage_Dominating");

        effect.SetActive(true);
        alert.SetActive(true);
        Light.SetActive(true);

        if(alertSound != null)
        {
            AudioManager.Instance.PlayUISound(alertSound, 0.6f, true);
        }
    }

    public void LuggageOver()
    {
        isluggageAlive = false;
        isluggageDone = true;
        text.text = LanguageDynamic.CombineText("Main_Luggage_Expired");

        effect.SetActive(false);
        alert.SetActive(false);
        Light.SetActive(false);
    }

    public void UpdateText()
    {
        if(!isluggageDone)
        {
            tipText.text = LanguageDynamic.CombineText("Main_LuggageTip", Mathf.RoundToInt(luggageLifeTime));
        }
     
    }
}

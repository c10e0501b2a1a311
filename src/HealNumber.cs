using TMPro;
using UnityEngine;

/// <summary>
/// Pooled heal pop-up made by HealNumberController. It rises for lifeTime seconds and then goes
/// back to the controller's pool.
/// </summary>
public class HealNumber : MonoBehaviour
{
    public TextMeshProUGUI text;
    public float lifeTime = 0.8f;
    public float riseSpeed = 0.8f;
    private float timer;

    public void Setup(int heal)
    {
        if (text == null)
        {
            text = GetComponent<TextMeshProUGUI>();
        }
        text.text = "+" + heal.ToString();
        // A pooled number starts its lifetime again on every reuse.
        timer = 0f;
    }

    void Update()
    {
        // Unscaled time, like GoldChangeText, so the number still clears while the game is paused.
        timer += Time.unscaledDeltaTime;
        transform.position += Vector3.up * riseSpeed * Time.unscaledDeltaTime;

        if (timer >= lifeTime)
        {
            HealNumberController.instance.PlaceInPool(this);
        }
    }
}

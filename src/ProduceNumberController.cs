using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Floating production pop-ups over buildings: gold amounts and free rich text (souls, parts,
/// percentages). Each pop-up rises for lifeTime seconds, then is hidden and kept in a pool.
/// </summary>
public class ProduceNumberController : MonoBehaviour
{
    public TextMeshProUGUI produceText;
    public Transform numberCanvas;
    public float lifeTime = 1f;
    public float riseSpeed = 0.8f;

    private List<TextMeshProUGUI> activeTexts = new List<TextMeshProUGUI>();
    private List<float> activeTimers = new List<float>();
    private List<TextMeshProUGUI> textPool = new List<TextMeshProUGUI>();

    public static ProduceNumberController instance { get; private set; }
    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // Unscaled time, like GoldChangeText, so pop-ups still clear while the game is paused.
        for (int i = activeTexts.Count - 1; i >= 0; i--)
        {
            TextMeshProUGUI text = activeTexts[i];
            activeTimers[i] += Time.unscaledDeltaTime;

            if (text == null)
            {
                activeTexts.RemoveAt(i);
                activeTimers.RemoveAt(i);
                continue;
            }

            text.transform.position += Vector3.up * riseSpeed * Time.unscaledDeltaTime;

            if (activeTimers[i] >= lifeTime)
            {
                text.gameObject.SetActive(false);
                textPool.Add(text);
                activeTexts.RemoveAt(i);
                activeTimers.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Shows a gold amount with the gold sprite, e.g. 12.6 shows "+13". A negative amount keeps
    /// its minus sign.
    /// </summary>
    public void SpawnProduceGoldNumber(float amount, Vector3 pos)
    {
        int number = Mathf.RoundToInt(amount);
        string sign = number >= 0 ? "+" : "";
        SpawnProduceText("<color=#FFFA5E>" + sign + number.ToString() + "</color><sprite=0>", pos);
    }

    /// <summary>
    /// Shows the given rich text as it is at pos; callers pick their own colours and offsets.
    /// </summary>
    public void SpawnProduceText(string text, Vector3 pos)
    {
        TextMeshProUGUI popUp = GetFromPool();
        popUp.text = text;
        popUp.transform.position = pos;
        popUp.gameObject.SetActive(true);

        activeTexts.Add(popUp);
        activeTimers.Add(0f);
    }

    private TextMeshProUGUI GetFromPool()
    {
        // Pooled texts destroyed with their canvas are skipped; an empty pool grows by one.
        while (textPool.Count > 0)
        {
            TextMeshProUGUI pooled = textPool[0];
            textPool.RemoveAt(0);
            if (pooled != null)
            {
                return pooled;
            }
        }
        return Instantiate(produceText, numberCanvas);
    }
}

using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Floating damage numbers. Each number rises for lifeTime seconds, then is hidden and kept in a
/// pool for the next hit.
/// </summary>
public class DamageNumberController : MonoBehaviour
{
    public TextMeshProUGUI numberText;
    public Transform numberCanvas;
    public float lifeTime = 0.6f;
    public float riseSpeed = 1f;

    private List<TextMeshProUGUI> activeNumbers = new List<TextMeshProUGUI>();
    private List<float> activeTimers = new List<float>();
    private List<TextMeshProUGUI> numberPool = new List<TextMeshProUGUI>();

    public static DamageNumberController instance { get; private set; }
    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        // Unscaled time, like GoldChangeText, so numbers still clear while the game is paused.
        for (int i = activeNumbers.Count - 1; i >= 0; i--)
        {
            TextMeshProUGUI number = activeNumbers[i];
            activeTimers[i] += Time.unscaledDeltaTime;

            if (number == null)
            {
                activeNumbers.RemoveAt(i);
                activeTimers.RemoveAt(i);
                continue;
            }

            number.transform.position += Vector3.up * riseSpeed * Time.unscaledDeltaTime;

            if (activeTimers[i] >= lifeTime)
            {
                number.gameObject.SetActive(false);
                numberPool.Add(number);
                activeNumbers.RemoveAt(i);
                activeTimers.RemoveAt(i);
            }
        }
    }

    public void SpawnDamageNumber(float damage, Vector3 pos)
    {
        TextMeshProUGUI number = GetFromPool();
        // Rounded for display like heal numbers, e.g. 12.6 shows 13.
        number.text = Mathf.RoundToInt(damage).ToString();
        // Raised 0.3 units above the given position, like heal numbers.
        pos.y += 0.3f;
        number.transform.position = pos;
        number.gameObject.SetActive(true);

        activeNumbers.Add(number);
        activeTimers.Add(0f);
    }

    private TextMeshProUGUI GetFromPool()
    {
        // Pooled numbers destroyed with their canvas are skipped; an empty pool grows by one.
        while (numberPool.Count > 0)
        {
            TextMeshProUGUI pooled = numberPool[0];
            numberPool.RemoveAt(0);
            if (pooled != null)
            {
                return pooled;
            }
        }
        return Instantiate(numberText, numberCanvas);
    }
}

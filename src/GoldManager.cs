/*
 * Holds the run's gold total and its on-screen display. Start adds the starting gold, whim bonuses
 * and a mastery bonus once, then draws the text and caches its world position. AddGold and SubGold
 * change the total and redraw it, with an optional floating popup. While whim 12 is active,
 * SubGold never leaves less than 50 gold.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GoldManager : MonoBehaviour
{
    public static GoldManager Instance { get; private set; }

    private Vector3 goldPointTextPosition;
    public TextMeshProUGUI goldPointText;

    private Color goldColor;

    [SerializeField]
    public int currentGold;
    public GameObject goldPrefab;

    public int startGold = 500; // 默认开局得到的硬币数量
    public float creatTime = 5f;
    private float creatTimer;

    public StageManager stageManager; // 关卡设置

    private bool whimActive_12; // 价低质劣

    private void Awake()
    {
        // Each new instance replaces the singleton.
        Instance = this;
    }

    private void Start()
    {
        ColorUtility.TryParseHtmlString("#FFFE83", out goldColor);

        // 指挥官功能
        currentGold += startGold;
        if (stageManager.CheckWhimActive(9))
        {
            currentGold += 1000;
        }
        if (stageManager.CheckWhimActive(12))
        {
            whimActive_12 = true;
        }
        if(stageManager.CheckWhimActive(32))
        {
            currentGold += 2000;
        }

        // Mastery effect 1 is added on top of the fixed bonuses.
        currentGold += MasteryManager.instance.GetActiveBasicMasteryEffect(1);

        UpdateGoldPointText();
        CalculateGoldPointTextPosition();
    }

    private void Update()
    {
    }

    public void UpdateGoldPointText()
    {
        // <sprite=0> is a TextMeshPro tag that draws the first sprite of the assigned sprite asset
        // after the number. A negative total is shown in light red.
        goldPointText.text = currentGold.ToString() + "<sprite=0>";
        if (currentGold < 0)
        {
            Color red;
            ColorUtility.TryParseHtmlString("#FF9A9A", out red);
            goldPointText.color = red;
        }
        else
        {
            goldPointText.color = goldColor;
        }
    }

    public void SubGold(int point, bool showText = true)
    {
        if (point == 0)
        {
            return;
        }

        // The total can drop below zero, so callers decide whether a cost is affordable.
        currentGold -= point;
        UpdateGoldPointText();
        if (showText) { GoldChangeText.instance.setRedText(point); }

        // Example: with 120 gold, a cost of 100 leaves 20, so 30 is added without a popup to reach
        // 50.
        if(whimActive_12 && currentGold < 50)
        {
            AddGold(50 - currentGold, false);
        }
    }


    public void AddGold(int point, bool showText = true, bool blockTreasure = false)
    {
        if (point == 0)
        {
            return;
        }
        currentGold += point;
        if (currentGold >= 999999999)
        {
            currentGold = 999999999;
        }
        UpdateGoldPointText();
        if(showText) { GoldChangeText.instance.setYellowText(point); }
    }

    public Vector3 GetGoldPointTextPosition()
    {
        return goldPointTextPosition;
    }

    public void CalculateGoldPointTextPosition()
    {
        // Converts the text's transform position from screen space to world space and flattens it
        // to z = 0. The result is cached and refreshed only when this method is called again.
        goldPointTextPosition = Camera.main.ScreenToWorldPoint(goldPointText.transform.position);
        goldPointTextPosition.z = 0;
    }
}

/*
 * Tracks a parts amount and limit for race 3 commanders; for other races the UI is hidden and
 * Update returns at once. Each frame it pushes amount and limit into the slider and counter. Once
 * a second it records the change since the last sample, keeps the latest five, and shows an arrow
 * for their rounded average. AddParts caps the amount at the limit. On overflow, relics 143 and
 * 137 raise or lower the limit by part of the excess and clear partsDidntOverflow. The subtracting
 * methods clamp at zero.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class PartsManager : MonoBehaviour
{
    public GameObject UIGroup;
    public Slider progressBar; // 引用 Slider 组件
    public Commander currentCommander;
    public int currentPartsAmount; // 当前零件数
    public int currentPartsLimit; // 当前零件上限
    public TextMeshProUGUI numberText;
    public TextMeshProUGUI changeText;

    public GameObject switchButtons;
    public List<Dwalf_SwitchButton> XswitchButtons;
    

    public static PartsManager instance { get; private set; }
    private void Awake()
    {
        instance = this;
        // The arrow colours are parsed once here for UpdateChangeText.
        ColorUtility.TryParseHtmlString("#FF3D5D", out redColor);
        ColorUtility.TryParseHtmlString("#83FF86", out greenColor);
        ColorUtility.TryParseHtmlString("#FFFFFF", out whiteColor);
    }

    // Start is called before the first frame update
    void Start()
    {
        currentCommander = CommanderManager.instance.currentCommander;
        if(currentCommander.race != 3)
        {
            UIGroup.gameObject.SetActive(false);
            switchButtons.gameObject.SetActive(false);
        }
        else
        {
            UIGroup.gameObject.SetActive(true);
            switchButtons.gameObject.SetActive(true);
        }
        // This is the baseline, so the first sample measures the change since Start.
        lastPartsAmount = currentPartsAmount;
    }

    private float timer = 0f; // 累积的时间
    private float checkInterval = 1f; // 每秒记录一次（修正滚动平均值的精度，防止计算时大浮点卡精度）
    private const int maxHistorySeconds = 5; // 最大储存时间

    //储存变化率的队列
    private Queue<int> changeRates = new Queue<int>();

    // 上一次零件数的储存属性
    private int lastPartsAmount;         // 上一次的当前零件数

    [HideInInspector] public bool partsDidntOverflow = true;

    private Color redColor;
    private Color greenColor;
    private Color whiteColor;

    // Update is called once per frame
    void Update()
    {
        if(currentCommander.race != 3)
        {
            return;
        }
        progressBar.maxValue = currentPartsLimit;
        progressBar.value = currentPartsAmount;
        numberText.text = "<sprite=7>" + currentPartsAmount.ToString() + "/" + currentPartsLimit.ToString();

        timer += Time.deltaTime; // 累加时间

        if (timer >= checkInterval) // 每秒检查一次
        {
            int changeRate = currentPartsAmount - lastPartsAmount; // 计算变化值
            lastPartsAmount = currentPartsAmount;

            // The queue holds at most five one-second deltas. For example, deltas 3, 0, -2, 5 and
            // 4 sum to 10, which averages 2 and shows a green up arrow. A sixth delta pushes out
            // the oldest.
            changeRates.Enqueue(changeRate);
            while (changeRates.Count > maxHistorySeconds)
            {
                changeRates.Dequeue(); // 移除最早的数据
            }

            int sum = 0;
            foreach (var rate in changeRates)
            {
                sum += rate; // 累加目前储存的所有变化值
            }

            // 计算均值
            int averageChangeRate = changeRates.Count > 0 ? Mathf.RoundToInt((float)sum / changeRates.Count) : 0;

            UpdateChangeText(averageChangeRate); // 更新显示

            // Resetting to zero rather than subtracting the interval drops the leftover frame
            // time, so samples are at least a second apart.
            timer = 0f; // 重置时间
        }
    }

    private void UpdateChangeText(int rate)
    {
        if (rate > 0)
        {
            changeText.text = "▲";
            changeText.color = greenColor; // 正值，绿色
        }
        else if (rate < 0)
        {
            changeText.text = "▼";
            changeText.color = redColor; // 负值，红色
        }
        else
        {
            changeText.text = ""; // 无变化
            changeText.color = whiteColor; // 默认颜色
        }
    }




    public void SubParts(int point, bool showText = false)
    {
        if (point == 0)
        {
            return;
        }

        currentPartsAmount -= point;

        if (currentPartsAmount < 0)
        {
            currentPartsAmount = 0;
        }
    }

    public void AddPartsLimit(int point, bool showText = false)
    {
        if (point == 0)
        {
            return;
        }
        // Only the limit rises here; the amount is left as it is.
        currentPartsLimit += point;
        if (currentPartsAmount >= 99999999)
        {
            currentPartsAmount = 99999999;
        }
    }

    public void SubPartsLimit(int point, bool showText = false)
    {
        if (point == 0)
        {
            return;
        }

        currentPartsLimit -= point;

        if (currentPartsLimit < 0)
        {
            currentPartsLimit = 0;
        }

        // Lowering the limit below the current amount pulls the amount down to the new limit.
        if (currentPartsAmount > currentPartsLimit)
        {
            currentPartsAmount = currentPartsLimit;
        }
    }

    public void AddParts(int point, bool showText = false)
    {
        if (point == 0)
        {
            return;
        }

        // For example, with amount 90, limit 100 and 25 added, the excess is 15 and the amount
        // becomes 100. Relic 143 raises the limit by round(12) = 12 to 112. Relic 137 then lowers
        // it by 15 to 97, which also clamps the amount to 97. If only relic 143 is active, the
        // limit ends at 112 with the amount at 100.
        if (currentPartsAmount + point > currentPartsLimit)
        {
            int partsHaveToCut = currentPartsAmount + point - currentPartsLimit;
            currentPartsAmount = currentPartsLimit;

            if (RelicManager.instance.CheckRelicActive(143))
            {
                AddPartsLimit(Mathf.RoundToInt((partsHaveToCut * 0.8f)), false);
            }

            if (RelicManager.instance.CheckRelicActive(137))
            {
                SubPartsLimit(Mathf.RoundToInt(partsHaveToCut), false);
            }

            // Any overflow clears this flag, and nothing in this class sets it back to true.
            partsDidntOverflow = false;
            return;
        }

        // Landing exactly on the limit is not treated as an overflow.
        currentPartsAmount += point;

        
    }

    public void OpenSceneSwitchButton(int X)
    {
        foreach(Dwalf_SwitchButton button in XswitchButtons)
        {
            // Every button whose x matches is enabled, not only the first.
            if(button.x == X)
            {
                button.gameObject.SetActive(true);
            }
        }
    }

    public void CloseSceneSwitchButton(int X)
    {

    }

    public void Commander_25_clickPackage()
    {
        // Going through AddParts means the limit cap and the overflow relics apply to these 50
        // parts.
        AddParts(50);
    }
}

/*
 * Shows a tooltip panel with a relic's localized name and description while the pointer is over
 * this element, and hides it on pointer exit or when this component is disabled. The panel is an
 * existing object that is switched on and off, not instantiated.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class RelicTipManager : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject tooltipPrefab;    // Tooltip的面板预制体，一定要有排版组件
    public Relic relic;                 // 鼠标所指的宝物
    public TextMeshProUGUI text;        // 文本UI

    private GameObject currentTooltip; // 用于存储生成的 Tooltip

    public void OnPointerEnter(PointerEventData eventData)
    {
        // 在鼠标进入时更新文本内容
        text.text = LanguageDynamic.CombineText(relic.nameKey) + "\n\n" + LanguageDynamic.CombineText(relic.descKey);

        tooltipPrefab.SetActive(true);

        // Rebuilding right after the text change lets the panel resize to the new text in this
        // same frame.
        ForceUpdateTooltipLayout();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // 在鼠标离开时取消Tip
        tooltipPrefab.SetActive(false);
    }

    private void OnDisable()
    {
        tooltipPrefab.SetActive(false);
    }

    private void ForceUpdateTooltipLayout()
    {
        Canvas.ForceUpdateCanvases();
        RectTransform rectTransform = tooltipPrefab.GetComponent<RectTransform>();
        if (rectTransform != null)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
        }
    }
}

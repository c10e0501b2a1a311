/*
 * Shows the object held in tooltipPrefab while the pointer is over this element, and hides it on
 * exit or when this component is disabled. The object is toggled with SetActive and never
 * instantiated. When canShowTip is false every handler returns at once, so a tip that is already
 * showing is not hidden either.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class ButtonTipManager : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject tooltipPrefab;
    private GameObject currentTooltip;
    public bool canShowTip = true;

    // 滑鼠進入時顯示提示
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!canShowTip) return;
        tooltipPrefab.SetActive(true);
        ForceUpdateTooltipLayout();
    }

    // 滑鼠離開時隱藏提示
    public void OnPointerExit(PointerEventData eventData)
    {

        if (!canShowTip) return;
        tooltipPrefab.SetActive(false);
    }

    private void OnDisable()
    {
        if (!canShowTip) return;
        tooltipPrefab.SetActive(false);
    }

    private void ForceUpdateTooltipLayout()
    {
        if (!canShowTip) return;

        // Together with the rebuild below, this sizes the tip to its content in the same frame it
        // appears.
        Canvas.ForceUpdateCanvases(); // 強制刷新畫布

        // 直接強制 Layout Rebuild
        RectTransform tooltipRect = tooltipPrefab.GetComponent<RectTransform>();
        if (tooltipRect != null)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(tooltipRect);
        }
    }
}

/*
 * Toggles the tooltip object on pointer enter and exit, and hides it when this component is
 * disabled. It behaves like ButtonTipManager, but every access is guarded, so an unassigned
 * tooltipPrefab is skipped instead of dereferenced. When canShowTip is false, every handler does
 * nothing, including the hide on exit and on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class ButtonTipManager_2 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject tooltipPrefab;  // 直接拖入場景中的提示框
    private GameObject currentTooltip;  // 現在的提示框
    public bool canShowTip = true;

    // 滑鼠進入時顯示提示
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!canShowTip) return;

        if (tooltipPrefab != null)
        {
            tooltipPrefab.SetActive(true);
        }
        ForceUpdateTooltipLayout();
    }

    // 滑鼠離開時隱藏提示
    public void OnPointerExit(PointerEventData eventData)
    {
        if (!canShowTip) return;

        if (tooltipPrefab != null)
        {
            tooltipPrefab.SetActive(false);  // 隱藏提示框
        }
    }

    private void OnDisable()
    {
        if (!canShowTip) return;

        if (tooltipPrefab != null)
        {
            tooltipPrefab.SetActive(false);  // 隱藏提示框
        }
    }

    private void ForceUpdateTooltipLayout()
    {
        if (!canShowTip) return;

        // Canvases are flushed before the layout rebuild so that the tip, just activated in
        // OnPointerEnter, gets its content size on the frame it is shown.
        Canvas.ForceUpdateCanvases();

        if (tooltipPrefab != null)
        {
            RectTransform tooltipRect = tooltipPrefab.GetComponent<RectTransform>();
            if (tooltipRect != null)
            {
                LayoutRebuilder.ForceRebuildLayoutImmediate(tooltipRect);
            }
        }
    }
}

using DG.Tweening;
using UnityEngine;

/// <summary>
/// End-of-match fail screen. GameManager shows it right after setting Time.timeScale to 0, so the
/// pop-in runs on unscaled time. Its button leads back through GameManager.ReStart.
/// </summary>
public class FailUI : MonoBehaviour
{
    public GameObject panel;
    public float popInTime = 0.3f;

    public void Show()
    {
        // Without a separate panel the component's own object is the screen.
        GameObject target = panel != null ? panel : gameObject;
        target.SetActive(true);

        Vector3 targetScale = target.transform.localScale;
        // A screen already at zero scale has nothing to grow back to, so it is only activated.
        if (targetScale != Vector3.zero)
        {
            target.transform.localScale = Vector3.zero;
            target.transform.DOScale(targetScale, popInTime).SetUpdate(true);
        }
    }
}

// Stand-in for UnityEngine.UI.ScrollRect and LayoutRebuilder (Unity UI package): the scroll view's
// axes and normalized scroll positions as plain state; there is no layout engine, so a forced layout
// rebuild does nothing.
namespace UnityEngine.UI
{
    public class ScrollRect : EventSystems.UIBehaviour
    {
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        // No content is laid out, so the positions are kept as given; a fresh view sits at the top left.
        [SerializeField] private float m_HorizontalNormalizedPosition = 0f;
        [SerializeField] private float m_VerticalNormalizedPosition = 1f;

        public bool horizontal
        {
            get => m_Horizontal;
            set => m_Horizontal = value;
        }

        public bool vertical
        {
            get => m_Vertical;
            set => m_Vertical = value;
        }

        public float horizontalNormalizedPosition
        {
            get => m_HorizontalNormalizedPosition;
            set => m_HorizontalNormalizedPosition = value;
        }

        public float verticalNormalizedPosition
        {
            get => m_VerticalNormalizedPosition;
            set => m_VerticalNormalizedPosition = value;
        }
    }

    public static class LayoutRebuilder
    {
        /// <summary>Does nothing: the stand-in has no layout engine.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}

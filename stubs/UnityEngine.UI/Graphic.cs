// Stand-in for UnityEngine.UI.Graphic, MaskableGraphic, Image and Text (Unity UI package): plain
// state (colour, sprite, fill amount), nothing is drawn.
namespace UnityEngine.UI
{
    public abstract class Graphic : EventSystems.UIBehaviour
    {
        [SerializeField] private Color m_Color = new Color(1f, 1f, 1f, 1f);

        public Color color
        {
            get => m_Color;
            set => m_Color = value;
        }

        // Every transform in the stand-in is a RectTransform.
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get => m_Sprite;
            set => m_Sprite = value;
        }

        /// <summary>Clamped to 0..1, as in Unity.</summary>
        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = value < 0f ? 0f : value > 1f ? 1f : value;
        }

        /// <summary>Unity sizes the rect to the sprite's pixels; a stand-in sprite is a blank placeholder
        /// with no size, so the rect keeps its size.</summary>
        public void SetNativeSize() { }
    }

    /// <summary>The legacy UI text; the scripts only hold a reference to one.</summary>
    public class Text : MaskableGraphic { }
}

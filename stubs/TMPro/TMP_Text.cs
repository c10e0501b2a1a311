// Stand-in for TMPro.TMP_Text and TextMeshProUGUI (TextMesh Pro package, Unity Technologies): the
// text and font size as plain state; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public abstract class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        [SerializeField] private string m_text = "";
        [SerializeField] private float m_fontSize = 36f;

        public string text
        {
            get => m_text;
            set => m_text = value;
        }

        public float fontSize
        {
            get => m_fontSize;
            set => m_fontSize = value;
        }
    }

    public class TextMeshProUGUI : TMP_Text { }
}

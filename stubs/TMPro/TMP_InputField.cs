// Stand-in for TMPro.TMP_InputField (TextMesh Pro package, Unity Technologies): the typed text as
// plain state (the host sets it as typing would).
using UnityEngine;

namespace TMPro
{
    public class TMP_InputField : UnityEngine.UI.Selectable
    {
        [SerializeField] private string m_Text = "";

        public string text
        {
            get => m_Text;
            set => m_Text = value ?? "";
        }
    }
}

// The UI prefabs of the short list: the gear card, the settings panel GameScene instantiates, and
// the pooled pop-up texts.
using TMPro;
using UnityEngine;

namespace Example
{
    public static partial class PrefabList
    {
        static void ConfigureUi()
        {
            Prefabs.Plain<GearCard>("GearCard");
            SettingsManager settings = Prefabs.Plain<SettingsManager>("SettingsUI");
            Blanks.Fill(settings.gameObject.AddComponent<DisplaySettingsManager>(), settings.transform);
            Prefabs.Plain<HealNumber>("HealNumber");
            Prefabs.Plain<TextMeshProUGUI>("NumberText");
            Prefabs.Plain<Demon_SiphonSoul>("SiphonSoul");
        }
    }
}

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
            GearCard gearCard = Prefabs.Plain<GearCard>("GearCard");
            // The listener is stored persistently and names its target method by the string
            // "Onclick", so that string must match the GearCard method's name exactly.
            StandIn.Wiring.AddPersistentListener(gearCard.gameObject.AddComponent<UnityEngine.UI.Button>().onClick, gearCard, "Onclick");
            SettingsManager settings = Prefabs.Plain<SettingsManager>("SettingsUI");
            // The display settings component gets its fields filled from the settings panel's own
            // children.
            Blanks.Fill(settings.gameObject.AddComponent<DisplaySettingsManager>(), settings.transform);
            StandIn.Wiring.AddPersistentListener(Blanks.Child<UnityEngine.UI.Button>(settings.transform, "ApplyButton").onClick, settings, "Apply");
            StandIn.Wiring.AddPersistentListener(Blanks.Child<UnityEngine.UI.Button>(settings.transform, "CancelButton").onClick, settings, "Cancel");
            // These three are only registered here; GameScene later fetches each one with
            // Prefabs.Get under the same name.
            Prefabs.Plain<HealNumber>("HealNumber");
            Prefabs.Plain<TextMeshProUGUI>("NumberText");
            Prefabs.Plain<Demon_SiphonSoul>("SiphonSoul");
        }
    }
}

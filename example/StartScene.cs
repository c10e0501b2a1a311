// Builds StartScene: the persistent audio manager and bullet pool, the Steam helper, the prefab
// updater that applies Table/Unit, Building and Commander, the loading screen, the settings panel and
// the start button that loads ChooseCommander.
namespace Example
{
    public static class StartScene
    {
        public static void Build()
        {
            SceneKit kit = new SceneKit();
            kit.Manager<AudioManager>();
            kit.Manager<BulletPool>();
            kit.Manager<SteamManager>();
            kit.Manager<RuntimePrefabUpdater>();
            LoadingManager loading = kit.Loading();
            SettingsManager settings = kit.Manager<SettingsManager>("Settings");
            Blanks.Fill(settings.gameObject.AddComponent<DisplaySettingsManager>(), kit.blanks);
            Blanks.Child<UnityEngine.UI.Button>(settings.transform, "ApplyButton").onClick.AddListener(settings.Apply);
            Blanks.Child<UnityEngine.UI.Button>(settings.transform, "CancelButton").onClick.AddListener(settings.Cancel);
            kit.Button("StartButton").onClick.AddListener(() => loading.LoadScene("ChooseCommander"));
        }
    }
}

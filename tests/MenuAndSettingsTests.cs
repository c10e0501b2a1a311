// J1 start menu, J2 audio and display settings, and the scene music, run as a player does: the start
// and back buttons, the settings panel's sliders, dropdowns, Apply/Cancel buttons and Esc.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the start scene, the settings panel and the scene music through the inputs a player uses
/// (button clicks, slider and dropdown value changes, the Escape key) and checks the effect on the
/// active scene, AudioSource volumes, the Screen and PlayerPrefs. A second Game.Setup and
/// Game.Start in one test stands for a relaunch over the same PlayerPrefs. The helpers find objects
/// by hierarchy path and take the first AudioSource under the AudioManager as the music source and
/// the second as the effects source. Panels are gone only a frame after their closing input, so the
/// tests step one frame before checking.
/// </summary>
public class MenuAndSettingsTests
{
    /// <summary>
    /// Read anew on each access, so it follows whichever AudioManager.Instance exists after a
    /// relaunch; index 0 serves as the music source and index 1 as the effects source below.
    /// </summary>
    static AudioSource[] Sources => AudioManager.Instance.GetComponentsInChildren<AudioSource>();
    static AudioSource Bgm => Sources[0];

    /// <summary>
    /// A missing child makes Find return null, so a misnamed button fails the test here rather than
    /// at the click.
    /// </summary>
    static Button ButtonOf(Component panel, string name) => panel.transform.Find(name).GetComponent<Button>();

    // In a match: the menu's settings button instantiates the panel, which starts on the next frame.
    static SettingsManager OpenMatchSettings()
    {
        Game.Click(GameObject.Find("MainCanvas/MenuButton").GetComponent<Button>());
        Game.Click(GameManager.Instance.menuUI.transform.Find("SettingsButton").GetComponent<Button>());
        // Without this frame the returned panel would not yet have loaded its slider values.
        Engine.Step(Game.FrameTime);
        // Returns null if the click created no panel.
        return Object.FindObjectOfType<SettingsManager>();
    }

    [Fact]
    public void StartButtonFillsTheLoadingRingIntoChooseCommanderAndBackReturns()
    {
        TestGame.Start();
        LoadingManager loading = Object.FindObjectOfType<LoadingManager>();
        Assert.False(loading.loadingScreen.activeSelf);
        // The loading screen shows at once on the click, before any frame passes.
        Game.Click(GameObject.Find("MainCanvas/StartButton").GetComponent<Button>());
        Assert.True(loading.loadingScreen.activeSelf);
        Image ring = loading.progressRing;
        List<float> fills = new List<float>();
        // RunUntil steps frames and polls the lambda; the fill amounts seen must reduce to 0, then
        // 0.5, then 1, so the ring moves in half steps rather than smoothly.
        Assert.True(Game.RunUntil(() =>
        {
            fills.Add(ring.fillAmount);   // read on after the load destroys the ring
            return Game.ActiveScene == "ChooseCommander";
        }));
        Assert.Equal(new[] { 0f, 0.5f, 1f }, fills.Distinct());
        // ChooseCommander has its own LoadingManager, found afresh, and its screen starts hidden.
        Assert.False(Object.FindObjectOfType<LoadingManager>().loadingScreen.activeSelf);
        Assert.NotNull(CommanderSelection.instance);

        // Back needs only one frame to reach StartScene, unlike Start, which is waited on with
        // RunUntil.
        Game.Click(GameObject.Find("MainCanvas/BackButton").GetComponent<Button>());
        Engine.Step(Game.FrameTime);
        Assert.Equal("StartScene", Game.ActiveScene);

        // A scene without a loading screen loads through the instance that Instance makes.
        Object.Destroy(Object.FindObjectOfType<LoadingManager>().gameObject);
        // Destroy takes effect at the end of the frame, so this step is needed before Instance
        // finds no manager in the scene.
        Engine.Step(Game.FrameTime);
        LoadingManager.Instance.LoadScene("ChooseCommander");
        Assert.True(Game.RunUntil(() => Game.ActiveScene == "ChooseCommander"));
    }

    [Fact]
    public void MatchSettingsPanelSetsVolumesLiveAndApplyKeepsThem()
    {
        TestGame.Match();
        SettingsManager settings = OpenMatchSettings();
        // The panel sits under MainCanvas/Middle, and with no volumes in PlayerPrefs both sliders
        // start at 0.5.
        Assert.Same(GameObject.Find("MainCanvas/Middle").transform, settings.transform.parent);
        Assert.Equal(0.5f, settings.musicVolumeSlider.value);
        Assert.Equal(0.5f, settings.sfxVolumeSlider.value);

        // Setting Slider.value raises onValueChanged, so the sources change live without any Apply
        // click.
        settings.musicVolumeSlider.value = 0.8f;
        settings.sfxVolumeSlider.value = 0.3f;
        Assert.Equal(0.8f, Bgm.volume);
        Assert.Equal(0.3f, Sources[1].volume);

        Game.Click(ButtonOf(settings, "ApplyButton"));
        Engine.Step(Game.FrameTime);
        // Uses == rather than Assert.Null because Unity's overloaded equality reports a destroyed
        // object as null while the C# reference is still set.
        Assert.True(settings == null);
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("BGMVolume"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("SFXVolume"));

        // Reopening creates a new panel, which reads the values just saved back into its sliders.
        settings = OpenMatchSettings();
        Assert.Equal(0.8f, settings.musicVolumeSlider.value);
        Assert.Equal(0.3f, settings.sfxVolumeSlider.value);
    }

    [Fact]
    public void EscClosesWithoutSavingAndCancelSavesLikeApply()
    {
        TestGame.Start();
        // In the start scene the panel already exists, so no button is needed to open it.
        SettingsManager settings = Object.FindObjectOfType<SettingsManager>();
        settings.musicVolumeSlider.value = 0.2f;
        // Escape closes the panel: the live volume stays 0.2, but nothing is written, so GetFloat
        // returns the -1 default for a key never set.
        Engine.PressKey(KeyCode.Escape);
        Engine.Step(Game.FrameTime);
        Assert.True(settings == null);
        Assert.Equal(0.2f, Bgm.volume);
        Assert.Equal(-1f, PlayerPrefs.GetFloat("BGMVolume", -1f));

        // Relaunch over the same PlayerPrefs; the slider is back at 0.5 because Escape saved
        // nothing.
        Game.Setup();
        Game.Start();
        settings = Object.FindObjectOfType<SettingsManager>();
        Assert.Equal(0.5f, settings.musicVolumeSlider.value);
        settings.musicVolumeSlider.value = 0.9f;
        // Cancel writes the current slider value to PlayerPrefs just as Apply does.
        Game.Click(ButtonOf(settings, "CancelButton"));
        Engine.Step(Game.FrameTime);
        Assert.True(settings == null);
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("BGMVolume"));
    }

    [Fact]
    public void SavedMusicVolumeIsTheNextStartsVolume()
    {
        TestGame.Start();
        SettingsManager settings = Object.FindObjectOfType<SettingsManager>();
        settings.musicVolumeSlider.value = 0.7f;
        Game.Click(ButtonOf(settings, "ApplyButton"));
        Engine.Step(Game.FrameTime);

        // After a relaunch the music source starts at the saved 0.7 without the panel being
        // opened.
        Game.Setup();
        Game.Start();
        Assert.Equal(0.7f, Bgm.volume);
    }

    [Fact]
    public void DisplayDropdownsListEachResolutionOnceAndSetTheScreen()
    {
        TestGame.Start();
        DisplaySettingsManager display = Object.FindObjectOfType<DisplaySettingsManager>();
        // Three resolutions, each listed once and in ascending size; the mode dropdown indexes are
        // 0 windowed, 1 exclusive full screen and 2 borderless, as the tests below use them.
        Assert.Equal(new[] { "1280 x 720", "1600 x 900", "1920 x 1080" }, display.resolutionDropdown.options.Select(o => o.text));
        Assert.Equal(3, display.displayModeDropdown.options.Count);
        Assert.Equal(2, display.displayModeDropdown.value);       // the screen starts borderless
        Assert.False(display.resolutionDropdown.interactable);   // at the monitor's size: locked

        // The mode applies at once through onValueChanged, and a windowed screen unlocks the
        // resolution list.
        display.displayModeDropdown.value = 0;
        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        Assert.True(display.resolutionDropdown.interactable);
        // Option 0 sets 1280 x 720 on the Screen and stores mode 0 with that width and height.
        display.resolutionDropdown.value = 0;
        Assert.Equal((1280, 720, FullScreenMode.Windowed), (Screen.width, Screen.height, Screen.fullScreenMode));
        Assert.Equal((0, 1280, 720), (PlayerPrefs.GetInt("DisplayMode"), PlayerPrefs.GetInt("ResolutionWidth"), PlayerPrefs.GetInt("ResolutionHeight")));
    }

    [Fact]
    public void FullscreenTakesTheMonitorsSizeAndLocksTheResolution()
    {
        TestGame.Start();
        DisplaySettingsManager display = Object.FindObjectOfType<DisplaySettingsManager>();
        // Choosing 1600 x 900 in a window and then full screen discards that size: exclusive full
        // screen takes the monitor's 1920 x 1080, locks the list again and stores width 1920.
        display.displayModeDropdown.value = 0;
        display.resolutionDropdown.value = 1;
        display.displayModeDropdown.value = 1;
        Assert.Equal((1920, 1080, FullScreenMode.ExclusiveFullScreen), (Screen.width, Screen.height, Screen.fullScreenMode));
        Assert.False(display.resolutionDropdown.interactable);
        Assert.Equal((1, 1920), (PlayerPrefs.GetInt("DisplayMode"), PlayerPrefs.GetInt("ResolutionWidth")));
    }

    [Fact]
    public void AWindowedScreenOpensTheDropdownAtTheWindowsSize()
    {
        TestGame.Start();
        DisplaySettingsManager display = Object.FindObjectOfType<DisplaySettingsManager>();
        // Leaves the game windowed at 1600 x 900 (option 1) before leaving the scene.
        display.displayModeDropdown.value = 0;
        display.resolutionDropdown.value = 1;

        // The round trip through ChooseCommander builds a fresh DisplaySettingsManager, which has
        // to read the current screen (windowed, option 1, list unlocked) rather than its defaults.
        Game.ToChooseCommander();
        Game.Click(GameObject.Find("MainCanvas/BackButton").GetComponent<Button>());
        Engine.Step(Game.FrameTime);
        display = Object.FindObjectOfType<DisplaySettingsManager>();
        Assert.Equal(0, display.displayModeDropdown.value);
        Assert.Equal(1, display.resolutionDropdown.value);
        Assert.True(display.resolutionDropdown.interactable);
    }

    [Fact]
    public void TitleMusicPlaysInTheMenusAndTheMapsMusicInTheMatch()
    {
        TestGame.Start();
        AudioManager audio = AudioManager.Instance;
        // The title clip plays in StartScene and stays on the same AudioManager through
        // ChooseCommander.
        Assert.Same(audio.titleAndChooseBGM, Bgm.clip);
        Assert.True(Bgm.isPlaying);
        Game.ToChooseCommander();
        Assert.Same(audio, AudioManager.Instance);
        Assert.Same(audio.titleAndChooseBGM, Bgm.clip);

        Game.ToGameScene();
        Assert.Same(audio, AudioManager.Instance);
        // In the match the clip is either of the two map tracks; the test does not fix which one.
        Assert.Contains(Bgm.clip, new[] { audio.BGM_1_1, audio.BGM_1_2 });
        Assert.True(Bgm.isPlaying);

        // ReStart goes back to ChooseCommander, and the title clip returns.
        GameManager.Instance.ReStart();
        Assert.True(Game.RunUntil(() => Game.ActiveScene == "ChooseCommander"));
        Assert.Same(audio.titleAndChooseBGM, Bgm.clip);
    }
}

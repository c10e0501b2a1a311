/*
 * Volume settings panel: the sliders start from saved PlayerPrefs values (default 0.5) and push
 * each change straight to the AudioManager. Apply and Cancel both save the current slider values
 * and destroy the panel, while Escape destroys it without writing PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
    public Slider musicVolumeSlider;
    public Slider sfxVolumeSlider;

    void Start()
    {
        // 初始化滑动条数字
        musicVolumeSlider.value = PlayerPrefs.GetFloat("BGMVolume", 0.5f);
        sfxVolumeSlider.value = PlayerPrefs.GetFloat("SFXVolume", 0.5f);

        // 监听滑动条变化
        musicVolumeSlider.onValueChanged.AddListener(OnMusicVolumeChanged);
        sfxVolumeSlider.onValueChanged.AddListener(OnSFXVolumeChanged);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameObject.activeSelf) 
                Destroy(gameObject);
        }
    }

    // 应用设置后存储并关闭面板
    public void Apply()
    {
        PlayerPrefs.SetFloat("BGMVolume", musicVolumeSlider.value);
        PlayerPrefs.SetFloat("SFXVolume", sfxVolumeSlider.value);

        PlayerPrefs.Save();

        Destroy(this.gameObject);
    }

    public void Cancel()
    {
        // Earlier volumes are not restored, because slider changes were already applied live; the
        // edited values are kept and saved.
        Apply();
    }

    // 控制音量变化
    public void OnMusicVolumeChanged(float volume)
    {
        AudioManager.Instance.SetBGMVolume(volume);
    }

    public void OnSFXVolumeChanged(float volume)
    {
        AudioManager.Instance.SetSFXVolume(volume);
    }
}

/*
 * Builds the resolution and display-mode dropdowns from the Screen API, then applies each new
 * choice and saves it to PlayerPrefs. Resolutions are reduced to one entry per width and height,
 * and a dropdown index is used directly as an index into that array. Mode indices are 0 windowed,
 * 1 exclusive fullscreen and 2 fullscreen window. Choosing either fullscreen mode switches to the
 * monitor's current resolution and locks the resolution dropdown.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class DisplaySettingsManager : MonoBehaviour
{
    public TMP_Dropdown displayModeDropdown;
    public TMP_Dropdown resolutionDropdown;

    /// <summary>
    /// Kept in dropdown order so SetResolution can index it; rebuilding the options without
    /// rebuilding this array would misalign them.
    /// </summary>
    private Resolution[] resolutions;

    void Start()
    {
        // 获取所有可用分辨率并去重
        resolutions = Screen.resolutions;
        resolutions = RemoveDuplicateResolutions(resolutions);

        // 配置分辨率下拉列表
        resolutionDropdown.ClearOptions();
        List<string> resolutionOptions = new List<string>();
        // Falls back to the first entry when the monitor resolution is not in the list.
        int currentResolutionIndex = 0;
        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + " x " + resolutions[i].height;
            resolutionOptions.Add(option);

            if (resolutions[i].width == Screen.currentResolution.width &&
                resolutions[i].height == Screen.currentResolution.height)
            {
                currentResolutionIndex = i;
            }
        }

        resolutionDropdown.AddOptions(resolutionOptions);
        // The value is set before the listener is added, so startup does not call SetResolution or
        // write PlayerPrefs.
        resolutionDropdown.value = currentResolutionIndex;
        resolutionDropdown.RefreshShownValue(); // 保证值正确显示
        resolutionDropdown.onValueChanged.AddListener(SetResolution);

        // 配置显示模式
        displayModeDropdown.options.Clear();
        //窗口，全屏，无边框
        displayModeDropdown.options.Add(new TMP_Dropdown.OptionData(LanguageDynamic.CombineText("DisplayMode_Windowed")));
        displayModeDropdown.options.Add(new TMP_Dropdown.OptionData(LanguageDynamic.CombineText("DisplayMode_Fullscreen")));
        displayModeDropdown.options.Add(new TMP_Dropdown.OptionData(LanguageDynamic.CombineText("DisplayMode_Borderless")));
        displayModeDropdown.RefreshShownValue(); // 确保显示选项正确
        // Follows the same order as above: the mode read from Screen.fullScreenMode is shown
        // without triggering SetDisplayMode.
        displayModeDropdown.value = GetDisplayModeIndex();
        displayModeDropdown.onValueChanged.AddListener(SetDisplayMode);

        // **初始化时先刷新分辨率选项**
        switch (displayModeDropdown.value)
        {
            case 0: // 窗口模式
                resolutionDropdown.interactable = true;
                for (int i = 0; i < resolutions.Length; i++)
                {
                    // In windowed mode the window's own size takes priority over the monitor
                    // resolution chosen above; without a match, the earlier selection stays.
                    if (resolutions[i].width == Screen.width && resolutions[i].height == Screen.height)
                    {
                        resolutionDropdown.value = i;
                        resolutionDropdown.RefreshShownValue();
                        break;
                    }
                }
                break;
            case 1: // 全屏
            case 2: // 无边框模式
                // The dropdown is locked only when the window size equals the monitor resolution;
                // otherwise it stays usable.
                if(Screen.currentResolution.width == Screen.width && Screen.currentResolution.height == Screen.height)
                {
                    resolutionDropdown.interactable = false;
                }
                break;
        }
    }

    // 去重分辨率
    Resolution[] RemoveDuplicateResolutions(Resolution[] resolutions)
    {
        HashSet<string> resolutionSet = new HashSet<string>();
        List<Resolution> uniqueResolutions = new List<Resolution>();

        foreach (var res in resolutions)
        {
            // Refresh rate is left out of the key, so 1920x1080 at 60 Hz and at 144 Hz collapse
            // into whichever is listed first, and the original order is kept.
            string key = $"{res.width}x{res.height}";
            if (!resolutionSet.Contains(key))
            {
                resolutionSet.Add(key);
                uniqueResolutions.Add(res);
            }
        }
        return uniqueResolutions.ToArray();
    }

    int GetDisplayModeIndex()
    {
        switch (Screen.fullScreenMode)
        {
            case FullScreenMode.Windowed:
                return 0;
            case FullScreenMode.ExclusiveFullScreen:
                return 1;
            case FullScreenMode.FullScreenWindow:
                return 2;
            // Any other mode, such as MaximizedWindow, is shown as windowed.
            default:
                return 0;
        }
    }

    // 设置显示模式
    public void SetDisplayMode(int index)
    {
        switch (index)
        {
            case 0: // 窗口模式
                Screen.fullScreenMode = FullScreenMode.Windowed;

                resolutionDropdown.interactable = true;
                // **恢复窗口模式下的分辨率**
                resolutionDropdown.captionText.text = $"{Screen.width} x {Screen.height}"; // 直接更新文本

                break;
            case 1: // 全屏模式
                // The resolution is set before the mode, so Screen.SetResolution receives the mode
                // that was active before this switch.
                SetResolutionToSystemDefault();
                Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;

                resolutionDropdown.interactable = false;
                break;
            case 2: // 无边框模式
                SetResolutionToSystemDefault();
                Screen.fullScreenMode = FullScreenMode.FullScreenWindow;

                resolutionDropdown.interactable = false;
                break;
        }

        // Start reads the initial mode from Screen.fullScreenMode, not from this key.
        PlayerPrefs.SetInt("DisplayMode", index);
        PlayerPrefs.Save();
    }

    // 设置分辨率
    public void SetResolution(int index)
    {

        Resolution resolution = resolutions[index];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreenMode);

        PlayerPrefs.SetInt("ResolutionWidth", resolution.width);
        PlayerPrefs.SetInt("ResolutionHeight", resolution.height);
        PlayerPrefs.Save();
    }

    private void SetResolutionToSystemDefault()
    {
        // In windowed mode this is the desktop resolution; otherwise it is the resolution
        // currently in use.
        Resolution systemResolution = Screen.currentResolution;
        Screen.SetResolution(systemResolution.width, systemResolution.height, Screen.fullScreenMode);
        PlayerPrefs.SetInt("ResolutionWidth", systemResolution.width);
        PlayerPrefs.SetInt("ResolutionHeight", systemResolution.height);
        PlayerPrefs.Save();
    }
}

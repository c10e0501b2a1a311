using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Singleton that shows a loading screen with a ring and text while a scene loads asynchronously.
/// </summary>
public class LoadingManager : MonoBehaviour
{
    public GameObject loadingScreen; // 加载界面
    public Image progressRing; // 圆环进度条
    public TextMeshProUGUI loadingText; // 加载文字

    private static LoadingManager _instance;
    public static LoadingManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Reuses an instance already in the scene; only when none exists is a persistent
                // object created, and that one has no UI references assigned, so it loads without
                // showing a loading screen.
                _instance = FindObjectOfType<LoadingManager>();
                if (_instance == null)
                {
                    GameObject loadingManagerObject = new GameObject("LoadingManager");
                    _instance = loadingManagerObject.AddComponent<LoadingManager>();
                    DontDestroyOnLoad(loadingManagerObject);
                }
            }
            return _instance;
        }
    }

    // 加载场景的方法
    public void LoadScene(string sceneName)
    {
        StartCoroutine(LoadSceneAsync(sceneName));
    }

    // 异步加载场景的协程
    private IEnumerator LoadSceneAsync(string sceneName)
    {
        // 显示加载界面
        if (loadingScreen != null) loadingScreen.SetActive(true);

        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
        // Activation is held back so the ring can fill; Unity stops reporting progress at 0.9
        // until activation is allowed.
        operation.allowSceneActivation = false;

        while (!operation.isDone)
        {
            // 更新进度条
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            // Progress is divided by 0.9 so the ring reaches full at the activation threshold,
            // e.g. 0.45 shows as half filled.
            if (progressRing != null) progressRing.fillAmount = progress;

            // 更新文字
            if (loadingText != null) loadingText.text = "Loading... ";

            // 当场景加载完成 90%
            if (operation.progress >= 0.9f)
            {
                // 允许场景激活
                operation.allowSceneActivation = true;
            }

            yield return null;
        }

        // 隐藏加载界面
        if (loadingScreen != null) loadingScreen.SetActive(false);
    }
}

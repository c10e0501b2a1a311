/*
 * Persistent audio service that survives scene loads: one looping music source, a pool of ten
 * general effect sources, a separate pool of five for hit sounds, and temporary sources created
 * and destroyed for UI cues. Scene loads reset sceneTimer and, on the title and commander scenes,
 * start the title music; in game, StartBGM and SwitchBGM pick tracks by currentSceneMap. Effect
 * volume is read from the SFXVolume preference on each play, while music volume lives on the music
 * source and is changed by SetBGMVolume and the fade coroutines. Distance-based effects fade
 * linearly to silence at maxMuteDistance from the main camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Collections;

public class AudioManager : MonoBehaviour
{
    private AudioSource bgmSource;
    /// <summary>
    /// Remembers the last clip requested through PlayBGM so a repeat request does not restart the
    /// track.
    /// </summary>
    private AudioClip currentBGM;
    /// <summary>
    /// Unscaled seconds since the last reset by OnSceneLoaded; PlayUISound stays silent until it
    /// passes one second.
    /// </summary>
    public float sceneTimer;
    [HideInInspector]
    public float maxMuteDistance;

    public AudioClip hitSound;     // “铛”的音效
    public AudioClip buildingSound;     // “噗通”的音效
    public AudioClip buildingClickSound;     // “噗通”的音效

    public AudioClip winUISound;     //胜利

    public AudioClip failUISound;     //失败

    public AudioClip errorSound;

    //BGM
    public AudioClip titleAndChooseBGM;     // 选角&标题的BGM（可以相同）

    public AudioClip gameBGM;      //游戏BGM（缓慢部分，个数根据游戏得要来等比例缩放）

    public AudioClip gameBGM_2;

    public AudioClip BGM_1_1;
    public AudioClip BGM_1_2;
    public AudioClip BGM_2_1;
    public AudioClip BGM_2_2;
    public AudioClip BGM_3_1;
    public AudioClip BGM_3_2;
    public AudioClip BGM_4_1;
    public AudioClip BGM_4_2;

    /// <summary>
    /// Values 1 to 4 select a music pair; any other value leaves the music unchanged in StartBGM
    /// and SwitchBGM.
    /// </summary>
    public int currentSceneMap = 1;

    /// <summary>
    /// Reset to 0 each time GameScene loads.
    /// </summary>
    public int towerDownCount = 0;

    // 一些随机放置的音乐的列表
    public List<AudioClip> gameBGMList;

    public static AudioManager Instance { get; private set; }

    private List<AudioSource> audioSourcePool = new List<AudioSource>();
    private List<AudioSource> hitSoundPool = new List<AudioSource>();
    private int poolSize = 10; // 音频播放池的大小
    private int hitSoundPoolSize = 5; // hit音效的池大小

    // 初始化状态
    private float originalBGMVolume;
    /// <summary>
    /// Handle of the running fade so the victory routine can stop it before starting another;
    /// FadeBGM clears it when it finishes, whichever caller started it.
    /// </summary>
    private Coroutine bgmFadeCoroutine;

    /// <summary>
    /// Handle of a pending switch so a new SwitchBGM call can cancel an earlier one that is still
    /// waiting.
    /// </summary>
    private Coroutine bgmSwitchCoroutine;
    private void Awake()
    {
        // The first instance persists across scenes and subscribes to sceneLoaded; copies placed
        // in later scenes destroy their own GameObject.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            maxMuteDistance = 20.0f;

            bgmSource = gameObject.AddComponent<AudioSource>();
            bgmSource.loop = true;


            // Falls back to 0.5 when no volume has been saved.
            float bgmVolume = PlayerPrefs.GetFloat("BGMVolume", 0.5f);
            bgmSource.volume = bgmVolume;

            // 初始化音频播放池
            InitializeAudioSourcePool();

            // 初始化hit音效池
            InitializeHitSoundPool();

            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        else
        {
            Destroy(gameObject);
        }


        // Preloads the audio data of every assigned music clip with LoadAudioData so a later
        // switch does not start by loading; unassigned slots are skipped.
        AudioClip[] allAudioClips = new AudioClip[]
{
    titleAndChooseBGM,
    gameBGM,
    gameBGM_2,

            BGM_1_1,
            BGM_1_2,
            BGM_2_1,
            BGM_2_2,
            BGM_3_1,
            BGM_3_2,
            BGM_4_1,
            BGM_4_2,
};

        // 加载音频数据
        foreach (var clip in allAudioClips)
        {
            if (clip != null)
            {
                clip.LoadAudioData();
            }
        }
    }
    private void Update()
    {
        // Unscaled time keeps the timer running while timeScale is 0.
        sceneTimer += Time.unscaledDeltaTime;
    }

    private void InitializeAudioSourcePool()
    {
        for (int i = 0; i < poolSize; i++)
        {
            AudioSource audioSource = gameObject.AddComponent<AudioSource>();
            audioSourcePool.Add(audioSource);
        }
    }

    private void InitializeHitSoundPool()
    {
        for (int i = 0; i < hitSoundPoolSize; i++)
        {
            AudioSource audioSource = gameObject.AddComponent<AudioSource>();
            hitSoundPool.Add(audioSource);
        }
    }

    /// <summary>
    /// Linear scan returning the first idle source in the general pool; when all ten are busy it
    /// returns null and the calling play method drops the sound.
    /// </summary>
    private AudioSource GetAvailableAudioSource()
    {
        int playingSourcesCount = 0;
        foreach (AudioSource source in audioSourcePool)
        {
            if (!source.isPlaying)
            {
                return source;  // 返回一个未在播放的 AudioSource
            }
            playingSourcesCount++;
        }

        // 如果没有空闲的 AudioSource，则返回 null（不限制数量）
        return null;
    }

    /// <summary>
    /// Same scan over the same pool; PlaySFXWithDistanceWithoutLimit adds its own source when this
    /// returns null.
    /// </summary>
    private AudioSource GetAvailableAudioSourceWithoutLimit()
    {
        foreach (AudioSource source in audioSourcePool)
        {
            if (!source.isPlaying)
            {
                return source;
            }
        }
        // 如果没有空闲的 AudioSource，则返回 null（不限制数量）
        return null;
    }

    /// <summary>
    /// Hit sounds draw from their own pool, so bursts of hits and other effects cannot take each
    /// other's sources.
    /// </summary>
    private AudioSource GetAvailableHitSoundSource()
    {
        foreach (AudioSource source in hitSoundPool)
        {
            if (!source.isPlaying)
            {
                return source;
            }
        }

        // 如果没有空闲的 AudioSource，则返回 null（不限制数量）
        return null;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Because PlayBGM ignores the clip already playing, moving between these two scenes keeps
        // the title track running without a restart.
        if (scene.name == "StartScene" || scene.name == "ChooseCommander")
        {
            sceneTimer = 0;
            PlayBGM(titleAndChooseBGM);
        }

        // The game scene resets counters but does not choose music; StartBGM does that.
        if (scene.name == "GameScene")
        {
            sceneTimer = 0;
            towerDownCount = 0;
        }
    }

    public void StartBGM()
    {
        // Random.Range(0, 100) gives an integer from 0 to 99, so values below 50 give an even
        // chance between the two tracks of the current map.
        if (currentSceneMap == 1)
        {

            if (Random.Range(0, 100) < 50)
            {
                PlayBGM(BGM_1_1);
            }
            else
            {
                PlayBGM(BGM_1_2);
            }
        }


        if (currentSceneMap == 2)
        {
            if (Random.Range(0, 100) < 50)
            {
                PlayBGM(BGM_2_1);
            }
            else
            {
                PlayBGM(BGM_2_2);
            }
        }

        if (currentSceneMap == 3)
        {
            if (Random.Range(0, 100) < 50)
            {
                PlayBGM(BGM_3_1);
            }
            else
            {
                PlayBGM(BGM_3_2);
            }
        }

        if (currentSceneMap == 4)
        {
            if (Random.Range(0, 100) < 50)
            {
                PlayBGM(BGM_4_1);
            }
            else
            {
                PlayBGM(BGM_4_2);
            }
        }
    }

    public void SwitchBGM()
    {
        // Cancelling the earlier switch stops two waits from both changing the track.
        if (bgmSwitchCoroutine != null)
            StopCoroutine(bgmSwitchCoroutine);

        // The climax track is the second track of each map pair.
        AudioClip climaxBGM = currentSceneMap switch
        {
            1 => BGM_1_2,
            2 => BGM_2_2,
            3 => BGM_3_2,
            4 => BGM_4_2,
            _ => null
        };

        if (climaxBGM != null)
            bgmSwitchCoroutine = StartCoroutine(SwitchBGMSmoothly(climaxBGM));
    }

    /// <summary>
    /// With nothing playing the change is immediate; otherwise it waits out the rest of the current
    /// clip in real seconds, e.g. a 120 s clip at time 90 waits 30 s, so the change happens where
    /// the loop would restart.
    /// </summary>
    private IEnumerator SwitchBGMSmoothly(AudioClip climaxBGM)
    {
        // 检查当前BGM是否在播放中
        if (!bgmSource.isPlaying || bgmSource.clip == null)
        {
            PlayBGM(climaxBGM); // 直接播放新的BGM
            yield break;
        }

        // 计算等待时间
        AudioClip previousBGM = bgmSource.clip;
        float waitTime = previousBGM.length - bgmSource.time;

        // 等待歌曲结束
        yield return new WaitForSecondsRealtime(waitTime);

        // 直接切换到新的BGM
        PlayBGM(climaxBGM);
        // Fades from the current volume to the saved BGMVolume preference over 0.1 s, and waits
        // for that fade before clearing the switch handle.
        yield return StartCoroutine(FadeBGM(PlayerPrefs.GetFloat("BGMVolume", 0.5f), 0.1f));

        bgmSwitchCoroutine = null;
    }

    public void SetBGMVolume(float volume)
    {
        // Changes the live music volume only; nothing is written to PlayerPrefs.
        bgmSource.volume = volume;
    }

    public void SetSFXVolume(float volume)
    {
        // Touches only the ten general pool sources; hit and temporary sources get their volume
        // when they play.
        foreach (AudioSource audioSource in audioSourcePool)
        {
            audioSource.volume = volume;
        }
    }

    public void PlayBGM(AudioClip clip)
    {
        if (clip != currentBGM)
        {
            currentBGM = clip;
            bgmSource.clip = clip;
            // The music source loops (set in Awake), so the new clip repeats until another PlayBGM
            // call.
            bgmSource.Play();
        }
    }

    public void PlaySFX(AudioClip clip)
    {
        // Plays are dropped when the pool is busy; pitch is set to 1 because the pitched and
        // distance variants leave a random pitch on shared sources.
        AudioSource availableAudioSource = GetAvailableAudioSource();
        if (availableAudioSource != null)
        {
            availableAudioSource.volume = PlayerPrefs.GetFloat("SFXVolume", 0.5f);
            availableAudioSource.pitch = 1;
            availableAudioSource.PlayOneShot(clip);
        }
    }

    public void PlayUISound(AudioClip clip, float inputvolume = 1f, bool randomPitch = true)
    {
        // Suppresses UI sounds during the first second after a scene reset, e.g. at sceneTimer 0.8
        // nothing plays.
        if (sceneTimer <= 1)
        {
            return;
        }

        if (clip != null)
        {
            // 创建临时音频源
            AudioSource tempSource = gameObject.AddComponent<AudioSource>();

            // 应用基础音效设置
            tempSource.clip = clip;
            tempSource.volume = PlayerPrefs.GetFloat("SFXVolume", 0.5f) * inputvolume;

            // 应用音调轻微波动（如果启用）
            if (randomPitch)
            {
                // A random pitch within five percent of normal.
                tempSource.pitch = Random.Range(0.95f, 1.05f); // 自然的音调变化
            }
            else
            {
                tempSource.pitch = 1f;
            }

            // 核心播放设置
            tempSource.playOnAwake = false;
            tempSource.ignoreListenerPause = true; // 确保在游戏暂停时也能播放

            // 启动播放
            tempSource.Play();

            // 自动清理协程
            // A lower pitch plays the clip for longer than its length.
            StartCoroutine(DestroyAudioSourceWhenFinished(tempSource, clip.length / tempSource.pitch));
        }
    }

    /// <summary>
    /// Waits in real seconds, so cleanup is not held up while timeScale is 0.
    /// </summary>
    private IEnumerator DestroyAudioSourceWhenFinished(AudioSource source, float clipLength)
    {
        // 使用实际音频长度确保完整播放
        yield return new WaitForSecondsRealtime(clipLength);
        Destroy(source);
    }

    public void PlaySFX_Pitched(AudioClip clip)
    {
        AudioSource availableAudioSource = GetAvailableAudioSource();
        if (availableAudioSource != null)
        {
            // Random pitch within twenty percent either way.
            availableAudioSource.pitch = Random.Range(0.8f, 1.2f); // 随机选择音调
            availableAudioSource.volume = PlayerPrefs.GetFloat("SFXVolume", 0.5f);
            availableAudioSource.PlayOneShot(clip);
        }
    }

    public void PlaySFXWithDistance(AudioClip clip, Vector3 unitPosition, float volumeMultiplier = 1.0f)
    {
        AudioSource availableAudioSource = GetAvailableAudioSource();
        if (availableAudioSource != null)
        {
            // 获取音效设置
            float baseVolume = PlayerPrefs.GetFloat("SFXVolume", 0.5f);
            // Volume falls linearly with distance, e.g. with maxMuteDistance 20 a unit 5 away
            // gives factor 0.75, and 20 or more gives 0; a silent play still occupies the source.
            float distance = Vector3.Distance(unitPosition, Camera.main.transform.position);
            float distanceFactor = Mathf.Clamp01(1f - (distance / maxMuteDistance));

            // 计算最终音量
            availableAudioSource.volume = baseVolume * distanceFactor * volumeMultiplier;
            // Random pitch within ten percent either way.
            availableAudioSource.pitch = Random.Range(0.9f, 1.1f);

            availableAudioSource.PlayOneShot(clip);
        }
    }
    public void PlaySFXWithDistanceWithoutLimit(AudioClip clip, Vector3 unitPosition, float volumeMultiplier = 1.0f)
    {
        AudioSource availableAudioSource = GetAvailableAudioSourceWithoutLimit();

        // 如果没有可用的播放器，动态创建一个新的
        if (availableAudioSource == null)
        {
            // When every pooled source is busy an extra source is added, so this variant never
            // drops the sound.
            availableAudioSource = gameObject.AddComponent<AudioSource>();
        }

        if (availableAudioSource != null)
        {
            // 获取音效设置
            float baseVolume = PlayerPrefs.GetFloat("SFXVolume", 0.5f);
            float distance = Vector3.Distance(unitPosition, Camera.main.transform.position);
            float distanceFactor = Mathf.Clamp01(1f - (distance / maxMuteDistance));

            // 计算最终音量
            availableAudioSource.volume = baseVolume * distanceFactor * volumeMultiplier;
            // Pitch is reset to 1 because a reused pool source may carry a random pitch from
            // another variant.
            availableAudioSource.pitch = 1;

            availableAudioSource.PlayOneShot(clip);

            // Pooled sources are kept for reuse; only the extra ones added above are destroyed
            // after the clip length.
            if (!audioSourcePool.Contains(availableAudioSource))
            {
                StartCoroutine(DestroyAudioSourceAfterPlay(availableAudioSource, clip.length));
            }

        }
    }

    private IEnumerator DestroyAudioSourceAfterPlay(AudioSource source, float delay)
    {
        // Waits in scaled seconds, so with timeScale 0 the extra source lingers until time
        // resumes.
        yield return new WaitForSeconds(delay);

        // The check skips sources already destroyed, for example along with their GameObject.
        if (source != null)
        {
            Destroy(source);
        }
    }

    public void PlayHitSound(Vector3 unitPosition)
    {
        AudioSource availableHitSoundSource = GetAvailableHitSoundSource();
        if (availableHitSoundSource != null)
        {
            // 获取音效设置
            float baseVolume = PlayerPrefs.GetFloat("SFXVolume", 0.75f);
            float distance = Vector3.Distance(unitPosition, Camera.main.transform.position);
            float distanceFactor = Mathf.Clamp01(1f - (distance / maxMuteDistance));

            // 计算最终音量
            availableHitSoundSource.volume = baseVolume * distanceFactor * 10;
            availableHitSoundSource.pitch = 1;

            availableHitSoundSource.PlayOneShot(hitSound);
        }
    }

    public void PlayVictoryMusic()
    {
        // The stored volume is taken before any fade so the routine can later return to it.
        if (winUISound == null) return;

        // 保存原始BGM音量
        originalBGMVolume = bgmSource.volume;

        StartCoroutine(VictoryMusicRoutine());
    }

    /// <summary>
    /// Fades music to 0 over 0.3 s, plays the win clip at 30 % of the SFX volume on a temporary
    /// source, waits its length, then fades back to the stored volume over 1 s; all waits use real
    /// time so it works while paused.
    /// </summary>
    private IEnumerator VictoryMusicRoutine()
    {
        // 渐出当前BGM
        if (bgmFadeCoroutine != null)
            StopCoroutine(bgmFadeCoroutine);
        bgmFadeCoroutine = StartCoroutine(FadeBGM(0f, 0.3f));

        // 等待BGM淡出
        yield return new WaitForSecondsRealtime(0.3f);

        // 创建临时音频源播放胜利音效
        AudioSource victorySource = gameObject.AddComponent<AudioSource>();
        victorySource.clip = winUISound;
        victorySource.volume = PlayerPrefs.GetFloat("SFXVolume", 0.5f) * 0.3f; // 压低音量变成胜利提示音效
        victorySource.Play();
        yield return new WaitForSecondsRealtime(winUISound.length);
        Destroy(victorySource);

        // 恢复原始BGM
        if (bgmFadeCoroutine != null)
            StopCoroutine(bgmFadeCoroutine);
        bgmFadeCoroutine = StartCoroutine(FadeBGM(originalBGMVolume, 1f));
    }

    /// <summary>
    /// Lerps linearly from the volume at start using unscaled time; the last step's ratio can
    /// exceed 1, which Lerp clamps, and the final assignment lands exactly on the target. A
    /// duration of 0 skips the loop and sets the target at once.
    /// </summary>
    private IEnumerator FadeBGM(float targetVolume, float duration)
    {
        float startVolume = bgmSource.volume;
        float time = 0;

        while (time < duration)
        {
            time += Time.unscaledDeltaTime;
            bgmSource.volume = Mathf.Lerp(startVolume, targetVolume, time / duration);
            yield return null;
        }

        bgmSource.volume = targetVolume;
        bgmFadeCoroutine = null;
    }

    public void PlayErrorSound()
    {
        // Error sounds play at 60 % volume with a fixed pitch.
        PlayUISound(errorSound, 0.6f, false);
    }
}

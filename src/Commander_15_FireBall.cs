/*
 * Plays its fly sound on its first frame and destroys itself once lifeTime seconds of scaled game
 * time have passed. It does nothing to units itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Commander_15_FireBall : MonoBehaviour
{
    public Collider2D harmCollider;

    public float lifeTime = 3f;
    private float lifeTimer;

    public AudioClip flyAudio;
    public AudioClip blastAudio;



    void Awake()
    {
        lifeTimer = 0f;
        var loadedCommander = CommanderManager.instance.currentCommander.GetComponent<Commander_2>();
        if(loadedCommander != null)
        {
        }
    }

    void Start()
    {
        PlayFlySound();
    }

    private void PlayFlySound()
    {
        if(flyAudio != null)
        {
            AudioManager.Instance.PlayUISound(flyAudio);
        }
    }



    void Update()
    {
        // The timer accumulates scaled time, so with the default lifeTime of 3 the object ends
        // after 3 game seconds.
        lifeTimer += Time.deltaTime;
        if (lifeTimer >= lifeTime)
        {
            Destroy(gameObject);
        }
    }
}

/*
 * Destroys each enemy-faction Bullet that enters its trigger and grants parts equal to the count
 * of "BuildingName_165" buildings, which is recounted once per unscaled second. Its lifeTime grows
 * by 5 seconds for each "BuildingName_166" building present at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Commander_23_Shield : MonoBehaviour
{
    public float lifeTime = 3f;
    private float lifeTimer;

    public AudioClip flyAudio;
    public AudioClip blastAudio;


    private int buildingCount;
    private float checkTimer;
    private PartsManager partsManager;
    private BuildingManager buildingManager;

    void Awake()
    {
        lifeTimer = 0f;
        partsManager = PartsManager.instance;
        buildingManager = BuildingManager.instance;
    }

    void Start()
    {
        foreach(var b in buildingManager.buildingList){
            if(b.nameKey == "BuildingName_166"){
                // Two such buildings, for example, turn the default 3 seconds into 13.
                lifeTime += 5f;
            }
        }

        PlayFlySound();
    }

    private void PlayFlySound()
    {
        if(flyAudio != null)
        {
            AudioManager.Instance.PlayUISound(flyAudio, 0.6f);
        }
    }



    void Update()
    {
        // Unscaled time keeps the recount at a one-second rhythm whatever the timeScale. Until the
        // first recount, buildingCount is 0, so bullets grant no parts.
        checkTimer += Time.unscaledDeltaTime;
        if(checkTimer >= 1f){
            checkTimer = 0f;
            buildingCount = 0;
            foreach(var b in buildingManager.buildingList){
                if(b.nameKey == "BuildingName_165"){
                    buildingCount ++;
                }
            }
        }

        lifeTimer += Time.deltaTime;
        if (lifeTimer >= lifeTime)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision){
        Bullet bullet = collision.GetComponent<Bullet>();
        if(bullet != null && bullet.faction == Faction.Enemy){
            Destroy(collision.gameObject);
            if(buildingCount > 0)
            {
                partsManager.AddParts(buildingCount, false);
            }
        }
    }
}

/*
 * Hands each living, non-building enemy unit found in a circle around the harm collider to
 * UnitManager.TemptUnit on the first frame, then plays the fly sound. The object destroys itself
 * once lifeTime seconds of game time have passed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Commander_12_FireBall : MonoBehaviour
{
    public Collider2D harmCollider;

    public float lifeTime = 3f;
    private float lifeTimer;

    public AudioClip flyAudio;
    public AudioClip blastAudio;

    public GameObject effect;
    private int killCount;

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
        var position = (Vector2)harmCollider.transform.position;
        var bounds = harmCollider.bounds;
        // The radius is half the collider's world-bounds width, so bounds 3 units wide give a
        // circle of radius 1.5 around the collider's position.
        Collider2D[] hits = Physics2D.OverlapCircleAll(position, bounds.extents.x);

        foreach(var hit in hits)
        {
            Unit unit = hit.GetComponent<Unit>();

            if(unit != null && unit.faction == Faction.Enemy && !unit.isBuilding && unit.currentHP > 0)
            {
                UnitManager.instance.TemptUnit(unit);
            }
        }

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
        // Time.deltaTime is scaled, so a lowered timeScale also slows the countdown to Destroy.
        lifeTimer += Time.deltaTime;
        if (lifeTimer >= lifeTime)
        {
            Destroy(gameObject);
        }
    }
}

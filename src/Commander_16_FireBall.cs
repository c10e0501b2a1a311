/*
 * On its first frame, freezes each living, non-building enemy unit returned by a circle query
 * around the harm collider. It zeroes the unit's animation and movement speed, resets AttackTimer
 * to 0 and sets attackCooldown to 100000. It then plays the fly sound and destroys itself after
 * lifeTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Commander_16_FireBall : MonoBehaviour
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
        // The radius is half the collider's world-bounds width, for example 1.5 for bounds 3 units
        // wide.
        Collider2D[] hits = Physics2D.OverlapCircleAll(position, bounds.extents.x);

        foreach(var hit in hits)
        {
            Unit unit = hit.GetComponent<Unit>();

            if(unit != null && unit.faction == Faction.Enemy && !unit.isBuilding && unit.currentHP > 0)
            {
                unit.animator.speed = 0f;
                unit.SetSpeed(0f);
                unit.AttackTimer = 0f;
                unit.attackCooldown = 100000f;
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
        // Uses scaled game time, so the lifetime stretches when timeScale drops.
        lifeTimer += Time.deltaTime;
        if (lifeTimer >= lifeTime)
        {
            Destroy(gameObject);
        }
    }
}

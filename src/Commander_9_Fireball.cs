/*
 * Enemy-only area blast. On spawn it plays a fly sound and schedules a blast sound. Once the timer
 * reaches harmTime, it damages each enemy Unit in the harm circle a single time, and it removes
 * itself at lifeTime. Commander_9_Location spawns several of these in a burst.
 */
using UnityEngine;

public class Commander_9_Fireball : MonoBehaviour
{
    public float lifeTime = 3f;
    public float harmTime = 0.5f;
    public Collider2D harmCollider;
    public float damage;
    private float timer;
    /// <summary>
    /// Latches after the first damage pass, so each fireball deals its damage once, not every
    /// frame.
    /// </summary>
    private bool hasCausedDamage;
    public AudioClip flyAudio; 
    public AudioClip blastAudio; 

    void Start()
    {
        timer = 0f;
    }

    private void Awake()
    {
        PlayFlySound();
        // With the default harmTime of 0.5, the blast sound plays at 0.4 s, 0.1 s before the
        // damage pass.
        Invoke("PlayBlastSound", harmTime - 0.1f);
    }
    void PlayFlySound()
    {
        if (flyAudio != null)
        {
            AudioManager.Instance.PlaySFXWithDistanceWithoutLimit(flyAudio, transform.position);
        }
    }
    void PlayBlastSound()
    {
        if (blastAudio != null)
        {
            AudioManager.Instance.PlaySFXWithDistanceWithoutLimit(blastAudio, transform.position);
        }
    }

    void Update()
    {
        timer += Time.deltaTime;

        // The damage pass runs on the first frame where timer has reached harmTime.
        if (timer >= harmTime && !hasCausedDamage)
        {
            Collider2D[] hitColliders = Physics2D.OverlapCircleAll(
                harmCollider.transform.position,
                harmCollider.bounds.extents.x
            );

            foreach (Collider2D hitCollider in hitColliders)
            {
                Unit unit = hitCollider.GetComponent<Unit>();
                if (unit)
                {
                    // Only the faction is checked, so enemy buildings in the circle are damaged as
                    // well.
                    if (unit.faction == Faction.Enemy)
                    {
                        unit.TakeDamage(damage, true);
                    }
                }
            }

            hasCausedDamage = true;
        }

        if (timer >= lifeTime)
        {
            Destroy(gameObject);
        }
    }
}

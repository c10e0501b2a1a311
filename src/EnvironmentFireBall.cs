/*
 * Hazard blast that ignores faction. Once the timer reaches harmTime, it damages every
 * non-building Unit in the harm circle a single time, allies included. It plays a fly sound on
 * spawn, schedules a blast sound 0.1 s before the hit, and removes itself at lifeTime.
 */
using UnityEngine;

public class EnvironmentFireBall : MonoBehaviour
{
    public float lifeTime = 3f;
    public float harmTime = 0.5f;
    public Collider2D harmCollider;
    public float damage;
    private float timer;
    /// <summary>
    /// Latches after the single damage pass, so units standing in the area are not hit again on
    /// later frames.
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
        // With the default harmTime of 0.5, the blast sound is scheduled for 0.4 s after spawn.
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

        // Damage is applied on the first frame where timer has reached harmTime, not exactly at
        // harmTime.
        if (timer >= harmTime && !hasCausedDamage)
        {
            Collider2D[] hitColliders =
                Physics2D.OverlapCircleAll(harmCollider.transform.position, harmCollider.bounds.extents.x);

            foreach (Collider2D hitCollider in hitColliders)
            {
                if (hitCollider.GetComponent<Unit>()) 
                {
                    Unit unit = hitCollider.GetComponent<Unit>();
                    
                    // The filter is only isBuilding, so units of every faction are hit.
                    if (!unit.isBuilding)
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

/*
 * Enemy-only area blast. On spawn it plays a fly sound and schedules a blast sound. Once the timer
 * reaches harmTime, it damages every enemy unit in the harm circle a single time, and it removes
 * itself at lifeTime. The damage value is hidden from the Inspector, so it is meant to be set from
 * code.
 */
using UnityEngine;

public class Commander_28_Fireball : MonoBehaviour
{
    public float lifeTime = 3f;
    /// <summary>
    /// Seconds from spawn until the one damage pass; the blast sound is scheduled 0.1 s earlier
    /// than this.
    /// </summary>
    public float harmTime = 0.5f;
    public Collider2D harmCollider;
    [HideInInspector]
    public float damage;
    private float timer;
    /// <summary>
    /// Latches after the first damage pass, so the blast hits each target at most once per
    /// fireball.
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
        // With the default harmTime of 0.5, the blast sound fires at 0.4 s, just before the damage
        // lands.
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

        // The check runs on the first frame where timer is at least harmTime, so the actual hit
        // time can lag by up to one frame.
        if (timer >= harmTime && !hasCausedDamage)
        {
            Collider2D[] hitColliders =
                Physics2D.OverlapCircleAll(harmCollider.transform.position, harmCollider.bounds.extents.x);

            foreach (Collider2D hitCollider in hitColliders)
            {
                Unit unit = hitCollider.GetComponent<Unit>();
                if (unit) 
                {
                    
                    // Buildings are not excluded here: any enemy Unit in the circle, building or
                    // not, takes the damage.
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

/*
 * Damages units of every faction except the one in `faction`, once per damageCD seconds, inside a
 * box matching the harm collider, until lifeTime runs out. Awake scales the object to the current
 * Commander_27 scale. Update drives both timers, so the damage ticks and the lifetime share the
 * same frame clock.
 */
using UnityEngine;

public class Commander_27_FireBall_5 : MonoBehaviour
{
    public float prepareTime = 0.1f;
    public float lifeTime = 5f;
    /// <summary>
    /// Seconds between damage ticks; the first tick comes one full interval after spawn, because
    /// damageTimer starts at 0.
    /// </summary>
    public float damageCD = 0.3f;
    public float damage = 3f;
    public Collider2D harmCollider;
    
    public float scaleAdjust = 1f;
    /// <summary>
    /// Units whose faction equals this value are never hit, whatever side they are on.
    /// </summary>
    public Faction faction;
    private float damageTimer;
    private float lifeTimer;
    public Unit parentUnit;
    
    /// <summary>
    /// When set, units whose fly flag is true are ignored and only ground units are hit.
    /// </summary>
    public bool groundOnly;

    private void Start()
    {
        damageTimer = 0f;
        lifeTimer = 0f;
        
        
        
    }
    
    private void Awake()
    {
        
        var loadedCommander = CommanderManager.instance.currentCommander.GetComponent<Commander_27>();
        if (loadedCommander != null)
        {
            
            Vector3 newScale = transform.localScale;
            newScale.x = loadedCommander.currentScale;
            newScale.y = loadedCommander.currentScale;
            transform.localScale = newScale;
            
            
            Debug.Log(transform.localScale);
        }
    }

    void Update()
    {
        damageTimer += Time.deltaTime;
        lifeTimer += Time.deltaTime;
        if (damageTimer >= damageCD)
        {
            // The box takes the harm collider's world bounds and the z rotation of its transform,
            // so it follows the scale applied in Awake.
            Collider2D[] hitColliders = Physics2D.OverlapBoxAll(harmCollider.bounds.center, harmCollider.bounds.size, harmCollider.transform.eulerAngles.z);
        
            foreach (var hitCollider in hitColliders)
            {
                if (hitCollider.GetComponent<Unit>())
                {
                    Unit hitUnit = hitCollider.GetComponent<Unit>();
                    // A unit with both a Unit component and a matching faction is skipped before
                    // any damage is done.
                    if (hitUnit.faction != faction)
                    {
                        if (!groundOnly)
                        {
                            hitUnit.TakeDamage(damage,false);
                        }
                        else
                        {
                            if (!hitUnit.fly)
                            {
                                hitUnit.TakeDamage(damage,false);
                            }
                        }
                    }
                }
            }
            // The timer resets to 0 instead of subtracting damageCD, so frame overshoot is
            // dropped; with defaults (0.3 s, 5 s) this gives at most 16 ticks of 3 damage.
            damageTimer = 0;
        }

        // The lifetime check runs after the damage check, so a tick due in the final frame still
        // lands.
        if (lifeTimer >= lifeTime)
        {
            Destroy(gameObject);
        }
    }
}

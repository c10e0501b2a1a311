/*
 * Heals each living, non-building Army unit in the harm circle once, in Start. The heal amount
 * equals each unit's own maxHP. It then plays its fly sound at volume 0.7 and removes itself once
 * lifeTime seconds have passed since Awake.
 */
using UnityEngine;

public class Commander_8_FireBall : MonoBehaviour
{
    public float lifeTime = 3f;
    private float lifeTimer;
    public Collider2D harmCollider;

    public AudioClip flyAudio; 
    public AudioClip blastAudio; 

    int killCount;
    
    private void Awake()
    {
        lifeTimer = 0f;
        if (CommanderManager.instance.currentCommander.GetComponent<Commander_2>() != null)
        {
            var loadedCommander = CommanderManager.instance.currentCommander.GetComponent<Commander_2>();
        }
    }

    void Start()
    {
        // The radius is the harm collider's world-space half-width at the moment Start runs.
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(harmCollider.transform.position, harmCollider.bounds.extents.x);
        foreach (Collider2D hitCollider in hitColliders)
        {
            Unit unit = hitCollider.GetComponent<Unit>();
            // Units at 0 HP or below are skipped, so this heals the living but does not revive the
            // dead.
            if (unit != null && unit.faction == Faction.Army && !unit.isBuilding && unit.currentHP>0)
            {
                // The amount passed equals maxHP. The second argument is false here, while the
                // other fireballs pass true to RecoverHP.
                unit.RecoverHP(unit.maxHP, false);
            }
        }
        PlayFlySound();
    }

   
    void PlayFlySound()
    {
       
        if (flyAudio != null)
        {
            AudioManager.Instance.PlayUISound(flyAudio,0.7f);
        }
    }
    
    void Update()
    {
        lifeTimer += Time.deltaTime;

        if (lifeTimer >= lifeTime)
        {
            Destroy(gameObject);
        }
    }
    
}

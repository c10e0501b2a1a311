/*
 * Turns each living, non-building enemy inside the harm circle into a duck once, in Start: it
 * spawns an effect and a duck enemy unit at the unit's position, then kills the unit and destroys
 * it. Awake first resizes the object to the current Commander_27 scale. Update removes the object
 * after lifeTime seconds.
 */
using UnityEngine;

public class Commander_27_FireBall_4 : MonoBehaviour
{
    public Collider2D harmCollider;
    private float lifeTimer;
    public float lifeTime = 3f;
    public AudioClip flyAudio; 
    public AudioClip blastAudio; 
    public GameObject effect;
    private void Awake()
    {
        lifeTimer = 0f;
        var loadedCommander = CommanderManager.instance.currentCommander.GetComponent<Commander_27>();
        if (loadedCommander != null)
        {
            
            // Only x and y take currentScale; z keeps the prefab's value.
            Vector3 newScale = transform.localScale;
            newScale.x = loadedCommander.currentScale;
            newScale.y = loadedCommander.currentScale;
            transform.localScale = newScale;
            
            
            Debug.Log(transform.localScale);
        }
    }

    void Start()
    {
        
        // The radius is the harm collider's world-space half-width, so it already reflects the
        // scale set in Awake, which runs before Start.
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(harmCollider.transform.position, harmCollider.bounds.extents.x);
        
        foreach (Collider2D hitCollider in hitColliders)
        {
            Unit unit = hitCollider.GetComponent<Unit>();
            // Buildings and units already at 0 HP are skipped, so only living enemy troops are
            // replaced.
            if (unit != null && unit.faction == Faction.Enemy && !unit.isBuilding && unit.currentHP > 0)
            {
                Instantiate(effect,unit.transform.position,Quaternion.identity);
                UnitManager.instance.SpawnEnemyUnit(UnitManager.instance.duck,unit.transform.position);
                unit.Die();
                // The GameObject is destroyed right after Die, so the unit leaves the scene within
                // this frame and only the duck remains.
                Destroy(unit.gameObject); 
                
            }
        }
        PlayFlySound();
    }

    void PlayFlySound()
    {
        if (flyAudio != null)
        {
            AudioManager.Instance.PlayUISound(flyAudio,1f);
        }
    }
    void Update()
    {
        // lifeTimer counts from the Awake reset; with the default 3, the object disappears about
        // three seconds after it spawns.
        lifeTimer += Time.deltaTime;
        if (lifeTimer >= lifeTime)
        {
            Destroy(gameObject);
        }
    }
}

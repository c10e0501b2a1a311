/*
 * Commander_2's main fireball. Awake copies attack, kill gold and scale from the loaded
 * Commander_2 and starts the sounds. At harmTime, Update damages each non-building enemy in the
 * harm circle once. Each enemy killed by that hit pays killGold once for every Crystal_3 building
 * in BuildingManager's list, and the object is removed at lifeTime.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
    public float lifeTime = 3f;
    public float harmTime = 0.5f;
    public Collider2D harmCollider;
    public float damage;
    /// <summary>
    /// Gold paid per Crystal_3 building for each kill; Awake replaces it with the commander's
    /// killGold.
    /// </summary>
    public int killGold;
    /// <summary>
    /// Scratch total for one kill, reset to 0 after each payout so kills are paid separately.
    /// </summary>
    private int totalKillGold;
    private float timer;
    private bool hasCausedDamage;
    public AudioClip flyAudio; 
    public AudioClip blastAudio; 

    void Start()
    {
       
        timer = 0f;
     }

    private void Awake()
    {
        var loadedCommander = CommanderManager.instance.currentCommander.GetComponent<Commander_2>();
        if (loadedCommander != null)
        {

            // When a Commander_2 is loaded, its values replace whatever damage and killGold the
            // prefab held.
            damage = loadedCommander.currentAtk;
            killGold = loadedCommander.killGold;

            Vector3 newScale = transform.localScale;
            newScale.x = loadedCommander.currentScale;
            newScale.y = loadedCommander.currentScale;
            transform.localScale = newScale;
            
            
            Debug.Log(transform.localScale);
        }
        PlayFlySound();
        // The blast sound is scheduled 0.1 s before harmTime, for example at 0.4 s with the
        // default 0.5.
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

        if (timer >= harmTime && !hasCausedDamage)
        {
            Collider2D[] hitColliders =
                Physics2D.OverlapCircleAll(harmCollider.transform.position, harmCollider.bounds.extents.x);

            foreach (Collider2D hitCollider in hitColliders)
            {
                if (hitCollider.GetComponent<Unit>())
                {
                    Unit unit = hitCollider.GetComponent<Unit>();

                    // Both checks must pass, so buildings and non-enemy units are ignored
                    // entirely.
                    if (!unit.isBuilding && unit.faction == Faction.Enemy)
                    {
                        unit.TakeDamage(damage, true);

                        // HP is read right after this fireball's damage, so only units it brings
                        // to 0 or below count as its kills.
                        if (unit.currentHP <= 0)
                        {
                            // The reward scales with the number of Crystal_3 buildings: with 2 of
                            // them and killGold 5, one kill pays 10.
                            foreach (Building building in BuildingManager.instance.buildingList)
                            {
                                if (building.GetComponent<Crystal_3>() != null)
                                {
                                    totalKillGold += killGold;
                                }
                            }

                            // With no Crystal_3 building, the total stays 0, and no gold or
                            // floating number is shown.
                            if (totalKillGold != 0)
                            {
                                GoldManager.Instance.AddGold(totalKillGold, true);
                                // The gold number appears at the killed unit's position, not at
                                // the fireball.
                                ProduceNumberController.instance.SpawnProduceGoldNumber(totalKillGold, unit.transform.position);
                                totalKillGold = 0;
                            }
                        }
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

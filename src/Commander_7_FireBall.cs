/*
 * Drains HP from enemies in the harm circle and hands it to allies in the same circle. Each
 * living, non-building enemy with at least 2 HP loses a fifth of its current HP. The total drained
 * is split evenly among living, non-building Army units, raising their max HP and healing them by
 * that share. All of this happens once, in Start, and the object is removed after lifeTime
 * seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class Commander_7_FireBall : MonoBehaviour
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
        void PlayFlySound()
        {
            if (flyAudio != null)
            {
                AudioManager.Instance.PlayUISound(flyAudio,0.5f);
            }
        }
        
        
        PlayFlySound();
        float totalHP =0f;
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(harmCollider.transform.position, harmCollider.bounds.extents.x);
        foreach (Collider2D hitCollider in hitColliders)
        {
            Unit unit = hitCollider.GetComponent<Unit>();
            // Units below 2 HP are skipped, so small units are never drained.
            if (unit != null && unit.faction == Faction.Enemy && !unit.isBuilding && unit.currentHP >=2)
            {
                // The share is read before TakeDamage runs, so the sum reflects HP before the
                // drain. For example, enemies at 10 and 20 HP add 2 + 4 = 6.
                totalHP += unit.currentHP/5;
                unit.TakeDamage(unit.currentHP/5, true, true);
            }
        }

        // If no enemy was drained, the function stops here and no ally gains HP.
        if (totalHP == 0)
        {
            return;
        }
        List<Unit> armyUnits = new List<Unit>();
        // The same overlap result is reused, so allies must have been inside the circle when it
        // was first queried.
        foreach (Collider2D hitCollider in hitColliders)
        {
            Unit unit = hitCollider.GetComponent<Unit>();
            if (unit != null && unit.faction == Faction.Army && !unit.isBuilding && unit.currentHP > 0)
            {
                armyUnits.Add(unit);
            }
        }
        if (armyUnits.Count > 0)
        {
            // Mathf.RoundToInt rounds a .5 value to the even integer. For example, 6 HP over 3
            // allies gives 2 each, and 5 HP over 2 allies gives 2.5, which rounds to 2.
            float perUnitHP = Mathf.RoundToInt(totalHP / armyUnits.Count); 
            // Ensures each ally gets at least 1 HP, even when a small total is split across many
            // allies.
            if (perUnitHP < 1) perUnitHP = 1;
            foreach (var unit in armyUnits)
            {
                // Max HP is raised before healing, so the heal has room to bring current HP up by
                // the same amount.
                unit.maxHP += perUnitHP;
                unit.RecoverHP(perUnitHP, true,true);
            }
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

/*
 * Picks the closest Army building under a 1 by 1 box at this object's position when the player
 * left-clicks off the UI. If that building has a positive basicProduceSpeed, it runs twenty
 * production cycles at once, plays a sound, shows an effect and consumes the commander skill. The
 * object destroys itself after any such click, even when nothing was boosted, so the skill is not
 * consumed on a miss.
 */
using System.Collections.Generic;
using UnityEngine;

public class Commander_29_Pre : MonoBehaviour
{
    public GameObject effect;
    public AudioClip sound; 

    void Start()
    {
        
    }

    private void Awake()
    {
        
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }

            // The box is a fixed 1 by 1 world unit and is not scaled, so the cursor must be over
            // or very near the building.
            Collider2D[] colliders = Physics2D.OverlapBoxAll(
                (Vector2)transform.position,
                new Vector2(1f, 1f), 
                0f
            );
            
            List<(Building buildingInfo, float distance)> buildingsWithDistance = new List<(Building, float)>();

            foreach (var col in colliders)
            {
                Unit unit = col.GetComponent<Unit>();
                
                // A collider counts only if its GameObject carries both a Unit with the Army
                // faction and a Building component.
                if (unit != null && unit.faction == Faction.Army)
                {
                    Building building = col.GetComponent<Building>();
                    
                    if (building != null)
                    {
                        // Distance is measured from this object to the building's transform
                        // origin, not to the collider's edge.
                        float distance = Vector3.Distance(transform.position, building.transform.position);
                        buildingsWithDistance.Add((building, distance));
                    }
                }
            }

            if (buildingsWithDistance.Count > 0)
            {
                Building closestBuilding = null;
                float minDistance = float.PositiveInfinity;

                foreach (var (buildingInfo, dist) in buildingsWithDistance)
                {
                    // With a strict less-than comparison, the first building found wins any tie in
                    // distance.
                    if (dist < minDistance)
                    {
                        minDistance = dist;
                        closestBuilding = buildingInfo;
                    }
                }

                // Buildings with basicProduceSpeed of 0 or less get nothing, so the skill is not
                // spent on them.
                if (closestBuilding != null && closestBuilding.basicProduceSpeed > 0)
                {
                    AudioManager.Instance.PlayUISound(sound,1f);
                    
                    // Produce is called twenty times in a row within one frame, which gives twenty
                    // cycles of output at once.
                    for (int i = 0; i < 20; i++)
                    {
                        closestBuilding.Produce();
                    }
                    if (effect != null)
                    {
                        
                        Instantiate(effect, closestBuilding.transform.position, Quaternion.identity);
                    }
                    // The skill is reported as used only inside the success branch.
                    CommanderManager.instance.CommanderSkillUsed();
                }
            }
            
            // occupiedDelay is set on every click off the UI, whether or not a building was
            // boosted.
            HandManager.instance.occupiedDelay = 0.2f;
            
            Destroy(gameObject);
        }
    }
}

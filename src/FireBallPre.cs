/*
 * Waits for a left click that is not over a UI element. It then spawns the fireball prefab at its
 * own position, reports the skill use to CommanderManager and destroys itself. Awake sizes it on x
 * and y to the current Commander_2 scale.
 */
using UnityEngine;

public class FireBallPre : MonoBehaviour
{
    public GameObject fireBallPrefab;
    
    void Start()
    {
        
    }

    private void Awake()
    {
        var loadedCommander = CommanderManager.instance.currentCommander.GetComponent<Commander_2>();
        if (loadedCommander != null)
        {
            // Only x and y take currentScale; z keeps its prefab value, and without a Commander_2
            // the prefab scale is kept.
            Vector3 newScale = transform.localScale;
            newScale.x = loadedCommander.currentScale;
            newScale.y = loadedCommander.currentScale;
            transform.localScale = newScale;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }
            // The fireball spawns at this object's position with no rotation, in the same frame as
            // the click and before this object is destroyed.
            Instantiate(fireBallPrefab, transform.position, Quaternion.identity);
            CommanderManager.instance.CommanderSkillUsed();
            Destroy(gameObject);
        }
    }
}

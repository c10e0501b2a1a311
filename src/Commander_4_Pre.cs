/*
 * Waits for a left click that is not over a UI element. It then spawns the fireball prefab at its
 * own position, reports the skill use and destroys itself. Awake sizes it on x and y to the
 * current Commander_2 scale.
 */
using UnityEngine;

public class Commander_4_Pre : MonoBehaviour
{
    public GameObject fireBallPrefab;

    private void Start()
    {
    }

    private void Awake()
    {
        var loadedCommander = CommanderManager.instance.currentCommander.GetComponent<Commander_2>();
        if (loadedCommander != null)
        {
            // Only x and y are replaced, so z keeps its prefab value; without a Commander_2, the
            // prefab scale is kept.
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
            // Spawning happens before self-destruction in the same frame, so the fireball appears
            // where the click was made.
            Instantiate(fireBallPrefab, transform.position, Quaternion.identity);
            CommanderManager.instance.CommanderSkillUsed();
            Destroy(gameObject);
        }
    }
}

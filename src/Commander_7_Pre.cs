using UnityEngine;

/// <summary>
/// Aiming marker for the drain spell; casts on a left click not over UI.
/// </summary>
public class Commander_7_Pre : MonoBehaviour
{
    public GameObject fireBallPrefab;
    
    void Start()
    {
        
    }

    private void Awake()
    {
        if (CommanderManager.instance.currentCommander.GetComponent<Commander_2>() != null)
        {
            var blueFire = CommanderManager.instance.currentCommander.GetComponent<Commander_2>();
            Vector3 g = transform.localScale;
            g.x = blueFire.currentScale;
            g.y = blueFire.currentScale;
            transform.localScale = g;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // UI clicks pass through to the UI instead of casting.
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }
            Instantiate(fireBallPrefab, transform.position, Quaternion.identity);
            CommanderManager.instance.CommanderSkillUsed();
            // One cast per marker; the marker is destroyed afterwards.
            Destroy(gameObject);
        }
    }
}

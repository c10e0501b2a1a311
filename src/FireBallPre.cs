using UnityEngine;

/// <summary>
/// Aiming marker for the spell: follows the cursor and casts on a left click.
/// </summary>
public class FireBallPre : MonoBehaviour
{
    public GameObject fireBallPrefab;
    
    void Start()
    {
        
    }

    private void Awake()
    {
        var commander = CommanderManager.instance.currentCommander.GetComponent<Commander_2>();
        if (commander != null)
        {
            Vector3 scale = transform.localScale;
            scale.x = commander.currentScale;
            scale.y = commander.currentScale;
            transform.localScale = scale;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Clicks over UI are ignored so button presses don't also cast the spell.
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }
            Instantiate(fireBallPrefab, transform.position, Quaternion.identity);
            CommanderManager.instance.CommanderSkillUsed();
            // The marker removes itself after one cast, so each marker casts once.
            Destroy(gameObject);
        }
    }
}

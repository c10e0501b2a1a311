using UnityEngine;

/// <summary>
/// Aiming marker for the skeleton-summon spell; casts on a left click not over UI.
/// </summary>
public class Commander_4_Pre : MonoBehaviour
{
    public GameObject fireBallPrefab;

    private void Start()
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
            // UI clicks are skipped so menu buttons don't trigger a cast.
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }
            Instantiate(fireBallPrefab, transform.position, Quaternion.identity);
            CommanderManager.instance.CommanderSkillUsed();
            // Destroyed after casting so one marker yields one spell.
            Destroy(gameObject);
        }
    }
}

/*
 * A skill-placement preview. On a left click that is not over UI, it spawns the fireball prefab at
 * its own position, reports the skill as used and destroys itself, so it fires at most once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Commander_16_Pre : MonoBehaviour
{
    public GameObject fireBallPrefab;
    void Start()
    {

    }

    private void Awake()
    {
        // Takes x and y scale from Commander_2.currentScale when the current commander has that
        // component, and z is left unchanged.
        var loadedCommander = CommanderManager.instance.currentCommander.GetComponent<Commander_2>();
        if(loadedCommander != null)
        {
            var newScale = transform.localScale;
            newScale.x = loadedCommander.currentScale;
            newScale.y = loadedCommander.currentScale;
            transform.localScale = newScale;
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0)) // 检测左键点击
        {
            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }

            Instantiate(fireBallPrefab, transform.position, Quaternion.identity);


            CommanderManager.instance.CommanderSkillUsed();
            Destroy(gameObject);
        }
    }
}

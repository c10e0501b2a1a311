/*
 * A skill-placement preview. On a left click that is not over UI, it spawns fireballPrefab at its
 * own position, reports the skill as used and destroys itself, so it fires at most once.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Commander_23_Pre : MonoBehaviour
{
    public GameObject fireballPrefab;
    void Start()
    {

    }

    private void Awake()
    {
        // Sets x and y scale from Commander_2.currentScale when the current commander carries that
        // component.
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

            Instantiate(fireballPrefab, transform.position, Quaternion.identity);


            CommanderManager.instance.CommanderSkillUsed();
            Destroy(gameObject);
        }
    }
}

/*
 * Arms a gold-costing skill. On a left click, it first checks that the player has costGold. It
 * then ignores clicks over the UI, takes the gold, spawns the location prefab at its own position,
 * reports the skill use and destroys itself.
 */
using UnityEngine;

public class Commander_9_Pre : MonoBehaviour
{
    public GameObject locationPrefab;
    public int costGold;

    void Start()
    {

    }

    private void Awake()
    {
        var loadedCommander = CommanderManager.instance.currentCommander.GetComponent<Commander_2>();
        if (loadedCommander != null)
        {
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
            // The gold check comes before the UI check, so a click on the UI while short of gold
            // still plays the error sound.
            if (GoldManager.Instance.currentGold < costGold)
            {
                AudioManager.Instance.PlayErrorSound();
                return;
            }
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }
            // The gold is taken before the location object is spawned.
            GoldManager.Instance.SubGold(costGold, true);
            Instantiate(locationPrefab, transform.position, Quaternion.identity);
            CommanderManager.instance.CommanderSkillUsed();
            Destroy(gameObject);
        }
    }
}

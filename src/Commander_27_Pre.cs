/*
 * Waits for a left click that is not over a UI element. It then spawns one of five fireball
 * prefabs at its own position, each with equal chance, and reports the skill use to
 * CommanderManager. After that it destroys itself, so each instance fires once.
 */
using UnityEngine;

public class Commander_27_Pre : MonoBehaviour
{
    public GameObject fireBallPrefab;
    public GameObject fireBall_1;
    public GameObject fireBall_2;
    public GameObject fireBall_3;
    public GameObject fireBall_4;
    public GameObject fireBall_5;

    void Start()
    {

    }

    private void Awake()
    {
        var loadedCommander = CommanderManager.instance.currentCommander.GetComponent<Commander_27>();
        if (loadedCommander != null)
        {
            // The object is sized to the Commander_27 scale on x and y, matching the fireballs,
            // which apply the same scale in their own Awake.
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
            // Clicks on UI elements are ignored, so the skill stays armed until a click lands on
            // the game world.
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }

            // The int overload of Random.Range excludes the upper bound, so pickNum is 1 to 5, and
            // each branch below has a one-in-five chance.
            int pickNum = Random.Range(1, 6);

            if (pickNum == 1)
            {
                fireBallPrefab = fireBall_1;
            }
            
            if (pickNum == 2)
            {
                fireBallPrefab = fireBall_2;
            }
            
            if (pickNum == 3)
            {
                fireBallPrefab = fireBall_3;
            }
            
            if (pickNum == 4)
            {
                fireBallPrefab = fireBall_4;
            }
            
            if (pickNum == 5)
            {
                fireBallPrefab = fireBall_5;
            }
            
            
            // Whatever prefab is picked, it spawns at this object's position with no rotation, so
            // its harm area centres where the click was made.
            Instantiate(fireBallPrefab, transform.position, Quaternion.identity);
            CommanderManager.instance.CommanderSkillUsed();
            Destroy(gameObject);
        }
    }
}

/*
 * On a left click that is not over UI, teleports every unit in armyUnitList whose nameKey is
 * "UnitName_62" to the preview's position and spawns an effect at each one. It then reports the
 * skill as used and destroys itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Commander_13_Pre : MonoBehaviour
{
    public GameObject effect;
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

            Vector3 pos = transform.position;
            // A click point that is not walkable is replaced by the result of
            // FindNearestWalkablePoint(pos, 100f) before any unit is moved.
            if(!NavMeshManager.instance.IsPositionWalkable(pos)){
                pos =  NavMeshManager.instance.FindNearestWalkablePoint(pos, 100f);
            }

            foreach(Unit u in UnitManager.instance.armyUnitList){
                    if(u.nameKey == "UnitName_62"){
                        // Both the transform and the NavMeshAgent are moved, because Warp
                        // relocates the agent instantly without pathing. Clearing target keeps the
                        // unit from resuming its old attack target.
                        u.transform.position = pos;
                        u.navMeshAgent.Warp(pos);
                        u.target = null;
                        Instantiate(effect, pos, Quaternion.identity);
                    }
            }

            CommanderManager.instance.CommanderSkillUsed();
            Destroy(gameObject);
        }
    }
}

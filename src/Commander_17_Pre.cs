/*
 * On a left click that is not over UI, finds army-faction units that also carry a Building inside
 * a 1×1 box around the preview. It passes the closest building to
 * RewardCardManager.AddRewardBuilding with a count of 1, along with a sound and an optional
 * effect. The skill counts as used only when a building was found, but any click off the UI
 * destroys the preview after setting HandManager's occupiedDelay to 0.2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Commander_17_Pre : MonoBehaviour
{
    public AudioClip sound;

    public GameObject effect;

    void Start()
    {

    }

    private void Awake()
    {

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0)) // 检测左键点击
        {
            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }

            // 获取鼠标周围的所有碰撞器
            Collider2D[] colliders = Physics2D.OverlapBoxAll(transform.position, new Vector2(1, 1), 0f);

            // 过滤出实现了Unit脚本，并且属于Faction.Army的碰撞器
            List<(Building, float)> distances = new List<(Building, float)>();
            // Only objects carrying both a Unit in Faction.Army and a Building are collected, each
            // paired with its distance from the preview.
            foreach(Collider2D c in colliders){
                Unit unit = c.GetComponent<Unit>();
                if(unit != null && unit.faction == Faction.Army){
                    var building = c.GetComponent<Building>();
                    if(building != null){
                        float dist = Vector3.Distance(transform.position, building.transform.position);
                        distances.Add((building, dist));
                    }
                }
            }
            if(distances.Count > 0){
                Building nearestBuilding = null;
                float minDistance = Mathf.Infinity;

                foreach(var item in distances){
                    // Strict less-than keeps the first of several equally distant buildings.
                    if(item.Item2 < minDistance){
                        minDistance = item.Item2;
                        nearestBuilding = item.Item1;
                    }
                }
                if(nearestBuilding != null){
                    RewardCardManager.Instance.AddRewardBuilding(nearestBuilding, 1);
                    AudioManager.Instance.PlayUISound(sound, 1f, false);
                    if(effect != null){

                        Instantiate(effect, transform.position, Quaternion.identity);
                    }

                    CommanderManager.instance.CommanderSkillUsed();
                }
            }

            HandManager.instance.occupiedDelay = 0.2f;
            Destroy(gameObject);
        }
    }
}

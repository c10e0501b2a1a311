/*
 * On a left click that is not over UI, finds army-faction buildings within a 1×1 box and picks the
 * closest one. It then trades 500 gold for 500 soul on that building through Building.AddSoul. The
 * skill is reported as used only on a successful trade.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Commander_19_Pre : MonoBehaviour
{
    public GameObject effect;
    public AudioClip sound;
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
            // Collects objects that have both a Unit in Faction.Army and a Building, paired with
            // their distance from the preview.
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
                    if(item.Item2 < minDistance){
                        minDistance = item.Item2;
                        nearestBuilding = item.Item1;
                    }
                }
                if(nearestBuilding != null){
                    GoldManager goldManager = GoldManager.Instance;
                    // At least 500 gold is needed. With 499 gold, the return skips occupiedDelay
                    // and Destroy, so the preview stays and the player can click again.
                    if(goldManager.currentGold < 500)
                    {
                        AudioManager.Instance.PlayErrorSound();
                        return;
                    }
                    else{
                        goldManager.SubGold(500, true);
                        nearestBuilding.AddSoul(500, true);
                        if(effect != null){

                            Instantiate(effect, transform.position, Quaternion.identity);
                        }

                        AudioManager.Instance.PlayUISound(sound, 1f, false);

                        CommanderManager.instance.CommanderSkillUsed();
                    }

                }
            }

            // Also runs when no building was hit, so a miss still consumes the preview without
            // using the skill.
            HandManager.instance.occupiedDelay = 0.2f;
            Destroy(gameObject);
        }
    }
}

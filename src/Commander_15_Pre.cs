/*
 * On a left click that is not over UI, spawns the fireball prefab and then summons 5 imp units
 * plus 10 lemure units per current level around the click point, each with a spawn effect.
 * Afterwards it reports the skill as used and destroys itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class Commander_15_Pre : MonoBehaviour
{
    public GameObject fireBallPrefab;
    public Unit imp;
    public Unit lemure;
    public GameObject effect;
    void Start()
    {

    }

    private void Awake()
    {
        // Matches the preview's x and y scale to Commander_2.currentScale when the current
        // commander has that component.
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

            // 再生成火球
            Instantiate(fireBallPrefab, transform.position, Quaternion.identity);


            // 在点击位置附近生成5个小鬼随从
            Vector3 clickPosition = transform.position;
            float spawnRadius = 2f;

            for (int i = 0; i < 5; i++)
            {
                // insideUnitCircle times 2 gives a random offset of up to 2 units in any
                // direction, and z stays at the preview's z.
                Vector2 randomCircle = UnityEngine.Random.insideUnitCircle * spawnRadius;
                Vector3 spawnPosition = clickPosition + new Vector3(randomCircle.x, randomCircle.y, 0);

                UnitManager.instance.SpawnArmyUnit(imp, spawnPosition);
                Instantiate(effect, spawnPosition, Quaternion.identity);
            }

            // 在点击位置附近按当前关卡生成恶魔仆从
            int currentLevel = LevelManager.instance.currentLevel;
            // The count grows with the level: level 3 spawns 30 lemures, and a level of 0 or below
            // spawns none.
            for (int i = 0; i < 10 * currentLevel; i++)
            {
                Vector2 randomCircle = UnityEngine.Random.insideUnitCircle * spawnRadius;
                Vector3 spawnPosition = clickPosition + new Vector3(randomCircle.x, randomCircle.y, 0);

                UnitManager.instance.SpawnArmyUnit(lemure, spawnPosition);
                Instantiate(effect, spawnPosition, Quaternion.identity);
            }


            CommanderManager.instance.CommanderSkillUsed();
            Destroy(gameObject);
        }
    }
}

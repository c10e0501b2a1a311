/*
 * Spawns enemies on a timer from a list of inspector-configured waves and places each one at a
 * random point in the rectangle between two transforms. Update runs two countdowns. waveTimer
 * moves to the next wave through GoToNextWave, and spawnTimer releases a batch of enemies. The
 * batch size grows with each wave. Update and GoToNextWave share the wave index and the batch
 * size.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner: MonoBehaviour
{
    [HideInInspector]
    public GameObject enemyToSpawn;
    private float spawnTimer;

    public Transform minSpawn, maxSpawn;
    public List<WaveInfo> waves;
    private int currentWaveID;
    private float waveTimer;

    private List<GameObject> spawnedEnemies = new List<GameObject>();
    public int checkPerFrame = 1;

    public float spawnCount = 1;

    
    void Start()
    {
        // Starting at -1 with waveTimer at 0 makes the first Update call GoToNextWave, which moves
        // to wave 0 and loads its timers before any spawn.
        currentWaveID = -1;
        spawnTimer = 3.0f;
    }

    void Update()
    {
        if (currentWaveID < waves.Count)
        {
            waveTimer -= Time.deltaTime;
            if (waveTimer <= 0)
            {
                GoToNextWave();
            }
            spawnTimer -= Time.deltaTime;
            if(spawnTimer<=0)
            {   
                // spawnCount is a float, so the batch size is its ceiling: 1.4 runs x=0,1 and
                // spawns two enemies.
                for(int x=0; x < spawnCount; x++)
                {   
                    GameObject newEnemy= Instantiate(waves[currentWaveID].enemyToSpawn[Random.Range(0,waves[currentWaveID].enemyToSpawn.Count)],SelectSpawnPoint(),transform.rotation);
                    // HP becomes the prefab's maxHP plus the wave's hpBonus.
                    newEnemy.GetComponent<Unit>().SetHP(newEnemy.GetComponent<Unit>().maxHP + waves[currentWaveID].hpBonus);
                    newEnemy.GetComponent<Unit>().SetFactionEnemy();
                    spawnedEnemies.Add(newEnemy);
                    spawnTimer=waves[currentWaveID].timeBetweenSpawns;
                }
            }
        }
        
    }   

    public Vector3 SelectSpawnPoint()
    {
        Vector3 spawnPoint=Vector3.zero;
        spawnPoint.y=Random.Range(minSpawn.position.y,maxSpawn.position.y);
        spawnPoint.x=Random.Range(minSpawn.position.x,maxSpawn.position.x);
        return spawnPoint;
    }

    public void GoToNextWave()
    {
        // Batch size grows by 0.4 per wave until it is no longer below 13.
        currentWaveID++;
        if(spawnCount < 13)
        {
            spawnCount+=0.4f;
        }
        if(currentWaveID>=waves.Count)
        {
            // Once past the end, the last wave repeats, so Update's index check stays true and
            // spawning continues with that wave's settings.
            currentWaveID = waves.Count - 1; // 确保不超出列表范围
        }

        waveTimer = waves[currentWaveID].waveLength;
        spawnTimer=waves[currentWaveID].timeBetweenSpawns;
    }

    
}
/// <summary>
/// Settings for one wave: one prefab from enemyToSpawn is picked at random for each spawned enemy,
/// waveLength is the seconds before the next wave, and timeBetweenSpawns is the seconds between
/// batches.
/// </summary>
[System.Serializable]
public class WaveInfo
{
    public List<GameObject> enemyToSpawn;
    public float hpBonus=0;
    public float waveLength = 10f;

    public float timeBetweenSpawns = 1f;
}

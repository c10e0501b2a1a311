/*
 * Spawns five copies of the fireball prefab around the spot where it appeared, 0.3 s apart, each
 * at a random point within 3 world units of that spot. It destroys itself right after the last
 * spawn, about 1.2 s after Start.
 */
using System.Collections;
using UnityEngine;

public class Commander_9_Location : MonoBehaviour
{
    public GameObject fireBallPrefab;
    private bool isCasting;
    private Vector3 clickPosition;
    
    private bool recordPosition = false;

    private void Start()
    {
        // Set to true at Start but not read by any code.
        isCasting = true;
        if(!recordPosition) {
            // The position is captured once, so every fireball is placed around the original click
            // spot even if this object moves later.
            clickPosition = transform.position;
            recordPosition = true;
        }
        
        StartCoroutine(SpawnFireballs());
    }

    private void Awake()
    {

    }

    private void Update()
    {
        
    }
    private IEnumerator SpawnFireballs()
    {
        int fireballCount = 5;
        float spawnInterval = 0.3f;

        for (int i = 0; i < fireballCount; i++)
        {
            // Random.insideUnitCircle returns a point within radius 1, so scaling it by 3 gives
            // offsets up to 3 units from the click spot.
            Vector2 offset = Random.insideUnitCircle * 3f;
            Vector3 spawnPosition = clickPosition + new Vector3(offset.x, offset.y, 0);
            
            Instantiate(fireBallPrefab, spawnPosition, Quaternion.identity);
            // The wait is skipped after the last fireball, so the object is destroyed at once
            // instead of 0.3 s later.
            if (i < fireballCount - 1)
            {
                yield return new WaitForSeconds(spawnInterval);
            }
        }

        Destroy(gameObject);
    }
    
}

/*
 * Recycles bullet GameObjects per prefab, with each prefab keying its own queue of inactive
 * instances. GetBullet reuses a queued instance or instantiates a new one. ReturnBullet
 * deactivates an instance and queues it under the prefab it is given, so callers must return a
 * bullet with the same prefab they fetched it with.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletPool : MonoBehaviour
{
    private Dictionary<GameObject, Queue<GameObject>> bulletPools = new Dictionary<GameObject, Queue<GameObject>>();

    public static BulletPool Instance { get; private set; }

    private void Awake()
    {
        // A second pool that appears in a later scene destroys itself, so the first pool and its
        // queues stay in use.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    // 從子彈池拿子彈
    public GameObject GetBullet(GameObject bulletPrefab)
    {
        if (bulletPools.ContainsKey(bulletPrefab) && bulletPools[bulletPrefab].Count > 0)
        {
            GameObject bulletObj = bulletPools[bulletPrefab].Dequeue();
            bulletObj.SetActive(true);
            return bulletObj;
        }

        // 池子沒有可用對象就新生成
        return Instantiate(bulletPrefab);
    }

    // 歸還子彈
    public void ReturnBullet(GameObject bulletObj, GameObject bulletPrefab)
    {
        bulletObj.SetActive(false);

        if (!bulletPools.ContainsKey(bulletPrefab))
        {
            bulletPools[bulletPrefab] = new Queue<GameObject>();
        }

        bulletPools[bulletPrefab].Enqueue(bulletObj);
    }
}

/*
 * Keeps a first-in, first-out queue of inactive unitPrefab copies, with poolSize of them created
 * in Awake. GetUnit activates and hands out a queued copy, or instantiates a new one once the
 * queue is empty, and ReturnUnit deactivates a unit and queues it for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitPool : MonoBehaviour
{
    public GameObject unitPrefab;
    public int poolSize = 10;

    private Queue<GameObject> pool = new Queue<GameObject>();

    public static UnitPool Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        InitializePool();
    }

    void InitializePool()
    {
        for (int i = 0; i < poolSize; i++)
        {
            GameObject unit = Instantiate(unitPrefab);
            unit.SetActive(false);
            pool.Enqueue(unit);
        }
    }

    public GameObject GetUnit()
    {
        if (pool.Count > 0)
        {
            GameObject unit = pool.Dequeue();
            unit.SetActive(true);
            return unit;
        }
        else
        {
            return Instantiate(unitPrefab);
        }
    }

    /// <summary>
    /// The unit is not checked, so returning the same object twice puts it in the queue twice.
    /// </summary>
    public void ReturnUnit(GameObject unit)
    {
        unit.SetActive(false);
        pool.Enqueue(unit);
    }
}

/*
 * Shows rounded heal numbers from a reusable pool and spawns heal effects; GetFromPool hands out a
 * pooled or new HealNumber, and PlaceInPool hides one and returns it for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

public class HealNumberController : MonoBehaviour
{
    public HealNumber numberText;
    public Transform numberCanvas;
    public GameObject healEffect;
    List<HealNumber> numberPool = new List<HealNumber>();

    public static HealNumberController instance { get; private set; }
    void Awake()
    {
        instance = this;

    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SpawnHealNumber(float heal, Vector3 location)
    {
        // Rounds to the nearest whole number; for example 12.6 becomes 13.
        int targetHeal = Mathf.RoundToInt(heal);

        HealNumber healNumber = GetFromPool();
        healNumber.Setup(targetHeal);
        healNumber.gameObject.SetActive(true);
        // Raises the number 0.3 units above the given point; the vector is a copy, so the caller's
        // value is unchanged.
        location.y += 0.3f;
        healNumber.transform.position = location;
    }

    public HealNumber GetFromPool()
    {
        HealNumber healNumber = null;

        if (numberPool.Count == 0)
        {
            healNumber = Instantiate(numberText, numberCanvas);
        }
        else
        {
            // Takes the oldest returned number first; with an empty pool a new one is created
            // under numberCanvas.
            healNumber = numberPool[0];
            numberPool.RemoveAt(0);
        }
        return healNumber;
    }

    public void PlaceInPool(HealNumber numberToPlace)
    {
        numberToPlace.gameObject.SetActive(false);
        numberPool.Add(numberToPlace);
    }

    public void SpawnHealEffect(Vector3 location)
    {
        // Each effect is a new instance that this controller does not track.
        Instantiate(healEffect, location, Quaternion.identity);
    }
}

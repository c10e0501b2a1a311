/*
 * On each production, calls UnitManager's Revive at a point just right of the building with a
 * small random vertical offset, and spawns the effect prefab at that point.
 */
using UnityEngine;

public class Commander_8_LightAltar : Building
{
    public GameObject effect;
    protected override void BuildingSpecialProduce()
    {
        
        Vector3 spawnPosition = transform.position + Vector3.right * UnityEngine.Random.Range(0.4f, 0.5f) +
                                Vector3.up * UnityEngine.Random.Range(-0.3f, 0.3f);
        UnitManager.instance.Revive(spawnPosition);
        Instantiate(effect,spawnPosition,Quaternion.identity);
    }
}

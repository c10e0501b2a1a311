/*
 * Each production spawns the fireball prefab at a random offset around a randomly chosen enemy.
 * Its speed gets a flat +1 bonus only when enabled Crystal_1, Crystal_2, Crystal_3 and Crystal_4
 * buildings other than itself all lie in a 4×4 box around it.
 */
using UnityEngine;

public class Crystal_4 : Building
{
    public GameObject fireBallPrefab;
    public float minOffset = -4f;
    public float maxOffset = 4f;

    protected override void BuildingSpecialProduce()
    {
        // With no enemies there is no target, so it logs a warning and spawns nothing.
        if (UnitManager.instance.enemyUnitList.Count == 0)
        {
            Debug.LogWarning("敌方单位列表为空。");
            return;
        }

        // Integer Random.Range excludes the count, so the index always falls inside the list.
        int randomIndex = Random.Range(0, UnitManager.instance.enemyUnitList.Count);

        Vector3 randomUnitPosition = UnitManager.instance.enemyUnitList[randomIndex].transform.position;

        // The float form of Random.Range includes both ends, so with the default offsets each axis
        // shifts by −4 to 4 units while z is kept.
        float offsetX = randomUnitPosition.x + Random.Range(minOffset, maxOffset);
        float offsetY = randomUnitPosition.y + Random.Range(minOffset, maxOffset);

        Vector3 spawnPosition = new Vector3(offsetX, offsetY, randomUnitPosition.z);

        Instantiate(fireBallPrefab, spawnPosition, Quaternion.identity);
    }
    
    protected override void BuildingSpecialProductionSpeedBonus()
    {
        bool hasCrystal1 = false;
        bool hasCrystal2 = false;
        bool hasCrystal3 = false;
        bool hasCrystal4 = false;
        Collider2D[] nearby = Physics2D.OverlapBoxAll(transform.position, new Vector2(4f, 4f), 0);
        foreach (Collider2D collider in nearby)
        {
            Building building = collider.GetComponent<Building>();
            // Only enabled buildings other than itself count, so a second Crystal_4 is needed to
            // set hasCrystal4.
            if (building != null && building.buildingState == BuildingState.Enable && building != this)
            {
                Crystal_1 crystal1 = collider.GetComponent<Crystal_1>();
                Crystal_2 crystal2 = collider.GetComponent<Crystal_2>();
                Crystal_3 crystal3 = collider.GetComponent<Crystal_3>();
                Crystal_4 crystal4 = collider.GetComponent<Crystal_4>();
                if (crystal1!=null)
                {
                    hasCrystal1 = true;
                }
                if (crystal2!=null)
                {
                    hasCrystal2 = true;
                }
                if (crystal3!=null)
                {
                    hasCrystal3 = true;
                }
                if (crystal4!=null)
                {
                    hasCrystal4 = true;
                }
            }
        }

        // One neighbour of each type is enough. If any type is missing, no bonus is added.
        if (hasCrystal1 && hasCrystal2 && hasCrystal3 && hasCrystal4)
        {
            AddProductionSpeedBonusFromBuildings(this,1);
        }
    }
}

/*
 * Building whose surge places the staff object at a random enemy's position.
 */
using UnityEngine;

public class Commander_16_Staff : Building
{
    public GameObject staff;
    protected override void BuildingSpecialSacrifice()
    {
        if (costSoul == 0) return;

        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
        }
    }
    protected override void BuildingSpecialSurge()
    {
        int enemyCount = UnitManager.instance.enemyUnitList.Count;
        // An empty enemy list ends the surge because a random index would have nothing to point
        // at; a null entry at the chosen index also spawns nothing.
        if (enemyCount <= 0) return;
        int randomIndex = Random.Range(0, enemyCount);
        Unit unit = UnitManager.instance.enemyUnitList[randomIndex];
        if(unit != null)
        {
            Instantiate(staff, unit.transform.position, Quaternion.identity);
        }
    }

    protected override void BuildingSpecialSell()
    {

    }
}

/*
 * Building whose surge strengthens one random army unit; the buff is skipped when the army is
 * empty.
 */
using UnityEngine;

public class Commander_16_Furnace : Building
{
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
        int armyCount = UnitManager.instance.armyUnitList.Count;
        if (armyCount > 0)
        {
            int randomIndex = Random.Range(0, armyCount);
            // The chosen unit gains 10 attack and 50 to both maximum and current HP, so its
            // missing HP is unchanged, and its health bar is redrawn.
            UnitManager.instance.armyUnitList[randomIndex].currentAtk += 10;
            UnitManager.instance.armyUnitList[randomIndex].maxHP += 50;
            UnitManager.instance.armyUnitList[randomIndex].currentHP += 50;
            UnitManager.instance.armyUnitList[randomIndex].UpdateHealthBar();
        }
    }

    protected override void BuildingSpecialSell()
    {

    }
}

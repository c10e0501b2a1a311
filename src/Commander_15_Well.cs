/*
 * Building whose sacrifice spends souls in whole multiples of costSoul, and whose sale grants one
 * gold per army unit, so 6 units give 6 gold.
 */
using UnityEngine;

public class Commander_15_Well : Building
{
    public int addSoul;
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

    }

    protected override void BuildingSpecialSell()
    {
        int armyCount = UnitManager.instance.armyUnitList.Count;
        GoldManager.Instance.AddGold(armyCount,true);
    }
}

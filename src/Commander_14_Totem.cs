/*
 * Building whose surge consumes the building on its left, gaining twice that building's souls and
 * dealing damage equal to its Unit's current HP.
 */
using UnityEngine;

public class Commander_14_Totem : Building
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
        Building building = GetLeftBuilding();
        if (building == null) return;
        // The line check applies only under commander 14, and with no left building nothing
        // happens. Example: a left building holding 4 souls yields 8.
        if(commanderManager.currentCommander.id==14 && building.currentCell.lineY <= 1)
        {
            // 左侧建筑位于第1行及以上时不发动
            return;
        }
        AddSoul(building.currentSoul*2, true);
        building.GetComponent<Unit>().TakeDamage(building.GetComponent<Unit>().currentHP,true, true, false);
    }
}

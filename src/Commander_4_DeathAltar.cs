/*
 * On each production, makes each adjacent producing building produce once more, paying for each
 * one with five army skeletons. It first collects adjacent buildings that have a non-zero
 * basicProduceSpeed and are not death altars. It then calls Produce on each one only when
 * TryKillFiveSkeletons returns true.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.U2D;

public class Commander_4_DeathAltar : Building
{
    protected override void BuildingSpecialUpdate()
    {
        
    }

    protected override void BuildingSpecialProductionRefresh()
    {
        
    }

    protected override void BuildingSpecialProduce()
    {
        List<Building> adjacentBuildings = GetAdjacentBuildings();
        List<Building> buildingsToProduce = new List<Building>();
        
        foreach (var building in adjacentBuildings)
        {
            if (building.basicProduceSpeed != 0 && building.GetComponent<Commander_4_DeathAltar>() == null)
            {
                buildingsToProduce.Add(building);
            }
        }
        
        foreach (var building in buildingsToProduce)
        {
            if(TryKillFiveSkeletons())
                building.Produce();
        }
    }

    /// <summary>
    /// Iterates a copy, so the loop does not rely on the live army list staying the same while
    /// units take damage.
    /// </summary>
    private bool TryKillFiveSkeletons()
    {
        int count = 0;

        // 创建单位列表的副本
        List<Unit> unitListCopy = UnitManager.instance.armyUnitList.ToList();

        // 遍历副本中的单位
        foreach (var unit in unitListCopy)
        {
            // Each skeleton archer or warrior is killed as soon as it is found. For example, with
            // three skeletons all three die, the method returns false and that building does not
            // produce.
            if (unit.GetComponent<Commander_4_SkeletonArcher>() != null ||
                unit.GetComponent<Commander_4_SkeletonWarrior>() != null)
            {
                unit.TakeDamage(unit.currentHP);
                count++;

                if (count >= 5)
                {
                    return true;
                }
            }
        }

        if (count < 5)
        {
            return false;
        }

        return true;
    }
}

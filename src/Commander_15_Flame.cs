/*
 * Building whose sacrifice spends souls in whole multiples of costSoul, and whose sale sacrifices
 * the whole army to damage the enemy base.
 */
using System.Collections.Generic;
using UnityEngine;

public class Commander_15_Flame : Building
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
        // 牺牲所有己方单位，每个单位对敌人基地造成100点伤害
        if(GameManager.Instance.enemyBase!=null&&GameManager.Instance.enemyBase.currentHP > 0)
        {
            List<Unit> units = new List<Unit>(UnitManager.instance.armyUnitList);
            // This runs only while the enemy base exists and is still alive. The army is counted
            // before the kills and the loop runs over a copy, so the damage uses the starting
            // size: 4 units deal 400 to the base.
            int armyCount = UnitManager.instance.armyUnitList.Count;
            foreach (Unit unit in units)
            {
                unit.TakeDamage(unit.currentHP, true, true, false);
            }
            GameManager.Instance.enemyBase.TakeDamage(armyCount * 100,true, true, false);
        }
    }
}

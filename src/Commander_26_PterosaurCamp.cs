/*
 * Spawns its unit prefab for a parts payment, with stat bonuses from the current Commander_26. The
 * C set is always applied, and the A set is added on top while the building is in overdrive. The
 * stats are set on a temporary instance that is passed to SpawnUnit and then destroyed. If the
 * current commander has no Commander_26 component, SpawnUnit receives null.
 */
using UnityEngine;
using TMPro;

public class Commander_26_PterosaurCamp : Building
{
    protected override void BuildingSpecialAwake()
    {
    }
    protected override void BuildingSpecialProduce()
    {
        //这里是为了能够在切换爷的时候显示正确的攻击力
        unitPrefab.currentAtk = unitPrefab.basicAtk;

        if (inputCostType == 2 && PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost);
            Commander_26 commander = CommanderManager.instance.currentCommander.GetComponent<Commander_26>();
            if (commander != null)
            {
                var newUnit = Instantiate(unitPrefab);
                // Attack is rebuilt from basicAtk, while maxHP and armour add to the prefab's own
                // values. For example, basicAtk 8 with C_ATK 2 and A_ATK 3 gives 10, or 13 under
                // overdrive.
                newUnit.currentAtk = newUnit.basicAtk + commander.C_ATK;
                newUnit.maxHP = newUnit.maxHP + commander.C_HP;
                newUnit.currentHP = newUnit.maxHP;
                newUnit.armour = newUnit.armour + commander.C_Armour;
                if (isOverdrive)
                {
                    newUnit.currentAtk = newUnit.currentAtk + commander.A_ATK;
                    newUnit.maxHP = newUnit.maxHP + commander.A_HP;
                    newUnit.currentHP = newUnit.maxHP;
                    newUnit.armour = newUnit.armour + commander.A_Armour;
                }
                SpawnUnit(newUnit);
                Destroy(newUnit.gameObject);
            }
            else
            {
                //没有爷
                SpawnUnit(null);
            }


        }
    }
    protected override void BuildingSpecialBattleCry()
    {

    }
    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }
    private void SellEffect()
    {

    }
}

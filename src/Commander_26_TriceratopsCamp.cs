/*
 * Spawns its unit prefab for a parts payment, with bonuses from the current Commander_26. The B
 * set is always applied, and the C set is added under overdrive. The adjusted temporary instance
 * goes to SpawnUnit and is then destroyed. If the current commander has no Commander_26 component,
 * SpawnUnit is called with null.
 */
using UnityEngine;
using TMPro;

public class Commander_26_TriceratopsCamp : Building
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
                // B is the base bonus and C the overdrive extra. For example, prefab maxHP 100
                // with B_HP 20 and C_HP 30 gives 120, or 150 under overdrive, and currentHP
                // follows maxHP each time.
                newUnit.currentAtk = newUnit.basicAtk + commander.B_ATK;
                newUnit.maxHP = newUnit.maxHP + commander.B_HP;
                newUnit.currentHP = newUnit.maxHP;
                newUnit.armour = newUnit.armour + commander.B_Armour;
                if (isOverdrive)
                {
                    newUnit.currentAtk = newUnit.currentAtk + commander.C_ATK;
                    newUnit.maxHP = newUnit.maxHP + commander.C_HP;
                    newUnit.currentHP = newUnit.maxHP;
                    newUnit.armour = newUnit.armour + commander.C_Armour;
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

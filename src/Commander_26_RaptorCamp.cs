/*
 * Spawns its unit prefab for a parts payment, with stat bonuses from the current Commander_26. The
 * A set is always applied, and the B set is added while the building is in overdrive. The adjusted
 * temporary instance goes to SpawnUnit and is then destroyed. If the current commander has no
 * Commander_26 component, SpawnUnit gets null.
 */
using UnityEngine;
using TMPro;

public class Commander_26_RaptorCamp : Building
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
                // Here A is the base bonus and B the overdrive one: basicAtk 6 with A_ATK 4 and
                // B_ATK 5 gives 10, or 15 in overdrive. currentHP is reset after each maxHP
                // change, so the unit starts at full health.
                newUnit.currentAtk = newUnit.basicAtk + commander.A_ATK;
                Debug.Log("迅猛龙攻击力");
                newUnit.maxHP = newUnit.maxHP + commander.A_HP;
                newUnit.currentHP = newUnit.maxHP;
                newUnit.armour = newUnit.armour + commander.A_Armour;
                if (isOverdrive)
                {
                    newUnit.currentAtk = newUnit.currentAtk + commander.B_ATK;
                    newUnit.maxHP = newUnit.maxHP + commander.B_HP;
                    newUnit.currentHP = newUnit.maxHP;
                    newUnit.armour = newUnit.armour + commander.B_Armour;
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

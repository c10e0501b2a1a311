/*
 * Spawns one of three unit prefabs, chosen at random on each parts-paid production, and stacks
 * every bonus set of the current Commander_26 onto it. A temporary instance of the prefab gets the
 * adjusted stats, is handed to SpawnUnit and is then destroyed. If the current commander has no
 * Commander_26 component, SpawnUnit is called with null instead.
 */
using UnityEngine;
using TMPro;

public class Commander_26_Factory : Building
{
    public Unit unit_A;
    public Unit unit_B;
    public Unit unit_C;

    protected override void BuildingSpecialAwake()
    {
    }
    protected override void BuildingSpecialProduce()
    {
        // All three prefabs get their attack reset to base on every call, whether or not parts are
        // available.
        unit_A.currentAtk = unit_A.basicAtk;
        unit_B.currentAtk = unit_B.basicAtk;
        unit_C.currentAtk = unit_C.basicAtk;
        // Integer Random.Range excludes its upper bound, so unitType is 1, 2 or 3 with equal odds,
        // and exactly one branch below assigns unitPrefab.
        int unitType = UnityEngine.Random.Range(1, 4);
        if (unitType == 1)
        {
            unitPrefab = unit_A;
        }
        if (unitType == 2)
        {
            unitPrefab = unit_B;
        }
        if (unitType == 3)
        {
            unitPrefab = unit_C;
        }
        if (inputCostType == 2 && PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            // Parts are spent before the commander check, so they are taken even when
            // SpawnUnit(null) runs.
            PartsManager.instance.SubParts(currentInputCost);
            Commander_26 commander = CommanderManager.instance.currentCommander.GetComponent<Commander_26>();
            if (commander != null)
            {
                var newUnit = Instantiate(unitPrefab);
                // The C, B and A sets are added in turn, and currentHP is reset to maxHP after
                // each HP gain. For example, basicAtk 10 with C_ATK 2, B_ATK 3 and A_ATK 4 gives
                // 19.
                newUnit.currentAtk = newUnit.basicAtk + commander.C_ATK;
                newUnit.maxHP = newUnit.maxHP + commander.C_HP;
                newUnit.currentHP = newUnit.maxHP;
                newUnit.armour = newUnit.armour + commander.C_Armour;
                newUnit.currentAtk = newUnit.currentAtk + commander.B_ATK;
                newUnit.maxHP = newUnit.maxHP + commander.B_HP;
                newUnit.currentHP = newUnit.maxHP;
                newUnit.armour = newUnit.armour + commander.B_Armour;
                newUnit.currentAtk = newUnit.currentAtk + commander.A_ATK;
                newUnit.maxHP = newUnit.maxHP + commander.A_HP;
                newUnit.currentHP = newUnit.maxHP;
                newUnit.armour = newUnit.armour + commander.A_Armour;
                SpawnUnit(newUnit);
                // Unity defers the actual destruction to the end of the frame, after SpawnUnit has
                // returned.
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

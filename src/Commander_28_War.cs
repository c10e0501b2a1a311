/*
 * Spends parts on every production that can afford them, without checking inputCostType, then
 * spawns its unit. The unit's attack is doubled when the current commander has id 28 and is in
 * mode 1; in every other case SpawnUnit receives null.
 */
using UnityEngine;
using TMPro;

public class Commander_28_War : Building
{
    protected override void BuildingSpecialAwake()
    {
    }
    protected override void BuildingSpecialProduce()
    {
        //这里是为了能够在切换爷的时候显示正确的攻击力
        unitPrefab.currentAtk = unitPrefab.basicAtk;

        if (PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost);

            //验证爷
            if (commanderManager.currentCommander.id == 28)
            {
                Commander_28 commander = commanderManager.currentCommander.GetComponent<Commander_28>();
                if (commander.mode == 1)
                {
                    var newUnit = Instantiate(unitPrefab);
                    // Adding basicAtk to itself doubles it, so 12 becomes 24. The temporary
                    // instance is destroyed after SpawnUnit returns.
                    newUnit.currentAtk = newUnit.basicAtk + newUnit.basicAtk;
                    SpawnUnit(newUnit);
                    Destroy(newUnit.gameObject);
                }
                else
                {
                    SpawnUnit(null);
                }

            }
            else
            {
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

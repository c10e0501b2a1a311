/*
 * Each parts-paid production spends the parts, picks a random prefab from unitList and spawns it
 * with a random health value. A gold payment only removes the gold.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Commander_27_Bio : Building
{
    public List<Unit> unitList;

    protected override void BuildingSpecialAwake()
    {
    }
    protected override void BuildingSpecialProduce()
    {
        if (inputCostType == 1 && GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost);
        }
        if (inputCostType == 2 && PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost);
            // Integer Range excludes the max, so any index from 0 to Count - 1 can be chosen.
            // unitList must hold at least one unit.
            unitPrefab = unitList[UnityEngine.Random.Range(0, unitList.Count)];

            var newUnit = Instantiate(unitPrefab);
            // hp is drawn from 1 to 200 and replaces basic, max and current HP alike, so the
            // prefab's own HP values are overwritten and the unit spawns at full health.
            var hp = UnityEngine.Random.Range(1, 201);
            newUnit.basicHP = hp;
            newUnit.maxHP = hp;
            newUnit.currentHP = hp;
            SpawnUnit(newUnit);
            Destroy(newUnit.gameObject);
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

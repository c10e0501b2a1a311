/*
 * When parts cover the cost, production spawns this building's unit. In overdrive it first makes a
 * copy of the unit prefab with a different special description and five more parry counts, spawns
 * from that copy, then destroys it.
 */
using UnityEngine;

public class Commander_23_School : Building
{
    protected override void BuildingSpecialAwake()
    {
    }

    protected override void BuildingSpecialProduce()
    {
        if (inputCostType == 1 && GoldManager.Instance.currentGold >= currentInputCost)
        {
            GoldManager.Instance.SubGold(currentInputCost, false);
        }

        if (inputCostType == 2 && PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost, false);

            if (isOverdrive)
            {
                // The prefab itself stays unchanged. SpawnUnit gets the modified copy, which is
                // destroyed right after SpawnUnit returns.
                Unit unit = Instantiate(unitPrefab);
                unit.specialDescKey = "UnitSpecialDesc_68_0";
                unit.parryDamageCount += 5;
                SpawnUnit(unit);
                Destroy(unit.gameObject);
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

    void SellEffect()
    {
    }
}

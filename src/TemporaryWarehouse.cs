/*
 * Melee HP counterpart of the attack buff. Battle cry adds to UnitManager.hpBonus_Melee and raises
 * max and current HP of melee units that are still alive. Selling the building, or its own Unit
 * dying, removes a bonus once.
 */
using UnityEngine;

public class TemporaryWarehouse : Building
{
    public float addPercent;
    public float subPercent;
    [HideInInspector]
    public Unit unitScript;
    bool dieEffectDone;

    protected override void BuildingSpecialAwake()
    {
        unitScript = GetComponent<Unit>();
    }

    /// <summary>
    /// 战吼效果
    /// </summary>
    protected override void BuildingSpecialBattleCry()
    {
        float basicPercent = this.addPercent;

        //战吼发现怪兽小孩，增加怪兽小孩的ATK加成效果50
        if (relicManager.CheckRelicActive(183))
        {
            // Relic 183 doubles the added percentage.
            basicPercent += this.addPercent;
        }

        //这里加百分比到unitManager.hpBonus_Melee，并增加战场上已存在的近战单位的HP
        UnitManager.instance.hpBonus_Melee += basicPercent;
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            // Units below 1 HP are skipped, so dead units are not raised.
            if (unit.melee && unit.currentHP >= 1)
            {
                // Max HP and current HP grow by the same share of basicHP: basicHP 100 at 0.2 adds
                // 20 to each.
                unit.maxHP += unit.basicHP * basicPercent;
                unit.currentHP += unit.basicHP * basicPercent;
            }
        }
        // Shows a whole percent; relic 11 doubles only the displayed number.
        string produceText = $"<color=#83FF86>+{Mathf.Floor(basicPercent * 100).ToString()}%</color>";

        //若持有怪兽小孩，ATK和HP加成效果*2
        if (relicManager.CheckRelicActive(11))
        {
            produceText = $"<color=#83FF86>+{Mathf.Floor(basicPercent * 100 * 2).ToString()}%</color>";
        }

        ProduceNumberController.instance.SpawnProduceText(produceText, transform.position);
    }
    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }

    protected override void BuildingSpecialDisableUpdate()
    {
        if (unitScript.currentHP <= 0 && dieEffectDone == false)
        {
            // Same removal as selling, run at most once after this building's Unit drops to zero
            // HP.
            SellEffect();
            dieEffectDone = true;
        }
    }

    void SellEffect()
    {
        float basicPercent = this.subPercent;
        //战吼发现怪兽小孩，减少怪兽小孩的ATK加成效果50
        if (relicManager.CheckRelicActive(183))
        {
            // Relic 183 multiplies the removal by 5: subPercent 0.1 becomes 0.5.
            basicPercent += this.subPercent * 4;
        }
        //这里减去百分比
        UnitManager.instance.hpBonus_Melee -= basicPercent;
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            if (unit.melee && unit.currentHP >= 1)
            {
                // The loss is applied as damage first. maxHP is reduced only for units that
                // survive the damage, so a unit it kills keeps its maxHP.
                unit.TakeDamage(unit.basicHP * basicPercent, true, true, false);
                if (unit.currentHP >= 1)
                {
                    unit.maxHP -= unit.basicHP * basicPercent;
                }
            }
        }
    }
}

/*
 * Raises ranged attack on battle cry, and removes a bonus when the building is sold or its own
 * Unit dies. UnitManager's shared atkBonus_Range and the currentAtk of each ranged unit already
 * listed are changed together. dieEffectDone limits the death removal to a single run.
 */
using UnityEngine;

public class StorageContainer : Building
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
        if (relicManager.CheckRelicActive(182))
        {
            // Relic 182 doubles the added percentage.
            basicPercent += this.addPercent;
        }

        //这里加百分比到unitManager.atkBonus_Range，并增加战场上已存在的远程单位的ATK
        UnitManager.instance.atkBonus_Range += basicPercent;
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            if (!unit.melee)
            {
                // Scaled from basicAtk rather than current attack, so repeats add linearly: 0.1
                // applied twice to basicAtk 20 adds 4 in total.
                unit.currentAtk += unit.basicAtk * basicPercent;
            }
        }
        // Shows a whole percent, so 0.15 becomes 15%. Relic 11 doubles only this displayed number;
        // the values applied above are unchanged.
        string produceText = $"<color=#83FF86>+{Mathf.Floor(basicPercent * 100).ToString()}%</color>";

        //若持有怪兽小孩，ATK和HP加成效果*2
        if (relicManager.CheckRelicActive(11))
        {
            produceText = $"<color=#83FF86>+{Mathf.Floor(basicPercent * 100 * 2).ToString()}%</color>";
        }

        ProduceNumberController.instance.SpawnProduceText(produceText, transform.position);
    }

    void SellEffect()
    {
        float basicPercent = this.subPercent;
        //战吼发现怪兽小孩，减少怪兽小孩的ATK加成效果50
        if (relicManager.CheckRelicActive(182))
        {
            // With relic 182, the removal is subPercent times 5. Example: subPercent 0.1 removes
            // 0.5.
            basicPercent += this.subPercent * 4;
        }
        //这里减去百分比
        UnitManager.instance.atkBonus_Range -= basicPercent;
        foreach (Unit unit in UnitManager.instance.armyUnitList)
        {
            if (!unit.melee)
            {
                unit.currentAtk -= unit.basicAtk * basicPercent;
                // Attack is clamped to at least 1 after the removal.
                if (unit.currentAtk < 1)
                {
                    unit.currentAtk = 1;
                }
            }
        }
    }

    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }

    protected override void BuildingSpecialDisableUpdate()
    {
        // HP at or below zero triggers the removal once; later frames skip it because of
        // dieEffectDone.
        if (unitScript.currentHP <= 0 && dieEffectDone == false)
        {
            SellEffect();
            dieEffectDone = true;
        }
    }
}

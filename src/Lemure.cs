/*
 * Melee unit on SoldierAI. At start, army Lemures gain armour piercing and +5 armour per relic 62
 * source. Once HP reaches 0, a one-time death step in UnitSpecialUpdate can summon lemlings (relic
 * 64) and spawn a blast (relic 63).
 */
using UnityEngine;

public class Lemure : Unit
{
    public Unit lemling;
    /// <summary>
    /// Set after the death step so later updates with currentHP &lt;= 0 don't repeat it.
    /// </summary>
    private bool deathEffectDone = false;
    public Bullet_Blast blastPrefab;

    protected override void UnitSpecialStart()
    {
        if (faction != Faction.Army)
        {
            return;
        }
        if (relicManager.CheckRelicActive(62))
        {
            antiArmour = true;
            armour = armour + 5;
        }
        if (masteryManager.CheckRelicActive(62))
        {
            antiArmour = true;
            armour = armour + 5;
        }
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
        if (faction != Faction.Army)
        {
            return;
        }
        if (currentHP <= 0 && !deathEffectDone)
        {
            if (relicManager.CheckRelicActive(64))
            {
                // The shared lemling reference is overwritten with half of this unit's attack and
                // max HP before summoning. For example, currentAtk 8 and maxHP 20 give lemlings
                // with attack 4 and 10/10 HP. Each source summons two, so both sources give four.
                lemling.currentAtk = Mathf.CeilToInt(currentAtk / 2);
                lemling.maxHP = maxHP / 2;
                lemling.currentHP = maxHP / 2;
                SummonUnit(lemling);
                SummonUnit(lemling);
            }
            if (masteryManager.CheckRelicActive(64))
            {
                lemling.currentAtk = Mathf.CeilToInt(currentAtk / 2);
                lemling.maxHP = maxHP / 2;
                lemling.currentHP = maxHP / 2;
                SummonUnit(lemling);
                SummonUnit(lemling);
            }

            int level = 0;
            if (relicManager.CheckRelicActive(63))
            {
                level = level + 1;
            }
            if (masteryManager.CheckRelicActive(63))
            {
                level = level + 1;
            }
            if (level > 0)
            {
                Bullet_Blast blast = Instantiate(blastPrefab, transform.position, Quaternion.identity);
                blast.faction = faction;
                // Damage scales with the source count: currentAtk 10 gives 30 with one source and
                // 60 with both.
                blast.damage = currentAtk * level * 3;
                blast.groundOnly = groundOnly;
                blast.antiArmour = antiArmour;
                blast.parentUnit = this;
            }

            deathEffectDone = true;
        }
    }
}

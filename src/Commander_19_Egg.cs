/*
 * Sacrifice passes soul to a unit through SacrificeSoulToUnit unless the cost is zero. Surge adds
 * a tenth of current soul in integer math, so 45 soul adds 4.
 */
using UnityEngine;

public class Commander_19_Egg : Building
{
    protected override void BuildingSpecialSacrifice()
    {
        if (this.costSoul == 0)
        {
            return;
        }

        SacrificeSoulToUnit();
    }

    protected override void BuildingSpecialSurge()
    {
        AddSoul(currentSoul / 10, true);
    }

    protected override void BuildingSpecialSell()
    {
    }
}

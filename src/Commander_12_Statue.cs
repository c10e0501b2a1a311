/*
 * Building whose sacrifice raises the current temptation rate by subPercent for each costSoul
 * paid.
 */
using UnityEngine;
public class Commander_12_Statue : Building
{
    public int subPercent;
    protected override void BuildingSpecialSacrifice()
    {
        if (costSoul == 0) return;

        // Each payment adds subPercent and clamps the rate at zero, so 9 souls with cost 3 and
        // subPercent 5 raise the rate by 15. The commander's skill text is refreshed once
        // afterwards.
        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
            UnitManager.instance.temptationRate_current += subPercent;
            if (UnitManager.instance.temptationRate_current < 0)
            {
                UnitManager.instance.temptationRate_current = 0;
            }
        }
        CommanderManager.instance.currentCommander.UpdateSkillDescContent();
    }
    protected override void BuildingSpecialSurge()
    {
    }
}

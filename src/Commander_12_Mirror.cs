/*
 * Building whose sacrifice spends souls in whole multiples of costSoul, and whose surge lowers the
 * current temptation rate and shortens the commander's skill cooldown.
 */
using UnityEngine;
public class Commander_12_Mirror : Building
{
    public int subPercent;
    public int subCD;
    protected override void BuildingSpecialSacrifice()
    {
        // A zero cost returns early because the loop below would otherwise never end; with 7 souls
        // and cost 3 the loop leaves 1.
        if (costSoul == 0) return;

        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
        }
    }
    protected override void BuildingSpecialSurge()
    {
        UnitManager.instance.temptationRate_current -= subPercent;
        // The rate is clamped so it never drops below zero, and the skill description is refreshed
        // to show the new value.
        if (UnitManager.instance.temptationRate_current < 0)
        {
            UnitManager.instance.temptationRate_current = 0;
        }
        CommanderManager.instance.currentCommander.UpdateSkillDescContent();
        
        // The cooldown is shortened, with floating text showing the seconds removed, only while
        // the skill has fewer than its maximum charges.
        if(CommanderManager.instance.currentCommander.skillcurrentCount< CommanderManager.instance.currentCommander.skillMaxCount)
        {
            CommanderManager.instance.currentCommander.skillCurrentCoolDown -= subCD;
            ProduceNumberController.instance.SpawnProduceText("-"+subCD.ToString()+"s", transform.position);
        }
            
    }
}

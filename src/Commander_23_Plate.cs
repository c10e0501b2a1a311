/*
 * Its battle cry asks the current commander to update its skill description content. The other
 * hooks, including the sell effect, do nothing.
 */
using UnityEngine;

public class Commander_23_Plate : Building
{

    protected override void BuildingSpecialAwake()
    {
    }

    protected override void BuildingSpecialProduce()
    {
    }

    protected override void BuildingSpecialBattleCry()
    {
       
        CommanderManager.instance.currentCommander.UpdateSkillDescContent();
    }

    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }

    void SellEffect()
    {
    }
}

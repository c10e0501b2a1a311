/*
 * On purchase, tells the current commander's Commander_4 component to update its necrospire count.
 * Its update, refresh and produce hooks are empty.
 */
using UnityEngine;
using UnityEngine.U2D;

public class Commander_4_Necrospire : Building
{
    public float decreasePercent;
    protected override void BuildingSpecialBattleCry()
    {
        CommanderManager.instance.currentCommander.GetComponent<Commander_4>().UpdateNecroSpireCount();
    }

    protected override void BuildingSpecialUpdate()
    {
    }

    protected override void BuildingSpecialProductionRefresh()
    {
        
    }

    protected override void BuildingSpecialProduce()
    {
    }
}

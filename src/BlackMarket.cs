/*
 * Black market building that pays gold on battle cry, plus barnPrefab's additionGold for each
 * enabled Barn in a 4×4 box. It closes a cell when it dies or is sold. It reads HP from a Unit
 * component on the same object, fetched at awake.
 */
using UnityEngine;

public class BlackMarket : Building
{
    public int battleCryGold;
    bool dieEffectDone;
    public Barn barnPrefab;
    [HideInInspector]public Unit unitScript;

    protected override void BuildingSpecialBattleCry()
    {
        // 获取包括自身和所有附近建筑的碰撞体
        Collider2D[] hitColliders = Physics2D.OverlapBoxAll(this.transform.position, new Vector2(4, 4), 0f);
        int gold = battleCryGold;
        
        foreach (var col in hitColliders)
        {
            Barn barn = col.GetComponent<Barn>();
            if (barn != null && barn.buildingState == BuildingState.Enable)
            {
                // The barn bonuses go into this battle cry's gold only, not into battleCryGold.
                gold += barnPrefab.additionGold;
            }
        }
        GoldManager.Instance.AddGold(gold,true);
        ProduceNumberController.instance.SpawnProduceGoldNumber(gold, this.transform.position);
    }

    protected override void BuildingSpecialAwake()
    {
        unitScript = GetComponent<Unit>();
    }
    
    protected override void BuildingSpecialDisableUpdate()
    {
        // dieEffectDone makes the cell closure run once, even though this update keeps running
        // while HP stays at zero.
        if (unitScript.currentHP <= 0 && !dieEffectDone)
        {
            CloseCurrentCell();
            dieEffectDone = true;
        }
    }

    protected override void BuildingSpecialSell()
    {
        CloseCurrentCell();
    }
    
    public void CloseCurrentCell()
    {
        // Detaches the building first, then closes its own cell, or closes one other cell through
        // CellManager if its own is already closed; the cell count is recalculated after either
        // path.
        currentCell.currentCellBuilding = null;
        if (currentCell.isOpen)
        {
            currentCell.SetClose();
        }
        else
        {
            CellManager.Instance.CloseCells(1);
        }
        CellManager.Instance.CalculateCellCount();
    }
}

/*
 * Yields nothing on regular production and instead spawns a squad of five when its battle cry
 * fires or it is sold. CheckWorkShop looks for any Workshop in a strip 1 wide and 30 tall through
 * this building. If one is found the squad is three halberds and two crossbows; otherwise it is
 * three soldiers and two archers.
 */
using UnityEngine;
public class MercenaryCamp : Building
{
    public int produceGold = 5;//生产金块的数量
    public Unit soldier;//步兵
    public Unit archer;//弓箭手
    public Unit halberd;//戟兵
    public Unit crossBow;//弩兵
    public Barn barnPrefab;//谷仓预制体

    protected override void BuildingSpecialProduce()
    {
        
    }
    protected override void BuildingSpecialBattleCry()
    {
        SpawnGroup();
    }
    protected override void BuildingSpecialSell()
    {
        SpawnGroup();
    }
    private void SpawnGroup()
    {
        if(CheckWorkShop())
        {
            SpawnUnit(halberd);
            SpawnUnit(halberd);
            SpawnUnit(halberd);
            SpawnUnit(crossBow);
            SpawnUnit(crossBow);
        }
        else
        {
            // Only this branch updates unitPrefab.
            unitPrefab = soldier;
            SpawnUnit(soldier);
            SpawnUnit(soldier);
            SpawnUnit(soldier);
            SpawnUnit(archer);
            SpawnUnit(archer);
        }
    }

    private bool CheckWorkShop()
    {
        Collider2D[] nearbyBuildings = Physics2D.OverlapBoxAll(transform.position, new Vector2(1,30f), 0f);
        foreach (Collider2D collider in nearbyBuildings)
        {
            if(collider.GetComponent<Workshop>() != null)
            {
                return true;
            }
        }
        return false;
    }
}

/*
 * Produces gold for variety: goldPerType for each distinct building class in BuildingManager's
 * list, itself included. It adds the Barn prefab's additionGold for each enabled Barn in a 4×4
 * box.
 */
using System.Collections.Generic;
using UnityEngine;

public class Theatre : Building
{
    public Barn barnPrefab;
    private int produceGold;//产出的钱
    public int goldPerType;//每种建筑额外加钱
    /// <summary>
    /// Scratch space used only within one refresh.
    /// </summary>
    HashSet<System.Type> processedBuildingTypes = new HashSet<System.Type>();//记录已经计算过的建筑类型，

    protected override void BuildingSpecialProductionRefresh()
    {
        produceGold = 0;
        foreach (var building in BuildingManager.instance.buildingList)
        {
            // Example: Factory, Factory, House and this Theatre are three classes, so a
            // goldPerType of 2 gives 6.
            if(building != null && !processedBuildingTypes.Contains(building.GetType())) // 确保建筑有效
            {
                produceGold += goldPerType;
                processedBuildingTypes.Add(building.GetType()); // 记录已计算的建筑类型
            }
        }
        // Cleared so the next refresh counts types from empty.
        processedBuildingTypes.Clear(); // 计算完成后清空集合
        // Must run after the reset above, since it adds onto produceGold.
        BarnCheck();
        productionText = produceGold.ToString() + "<sprite=0>";
    }
    protected override void BuildingSpecialProduce()
    {
        GoldManager.Instance.AddGold(produceGold);
        ProduceNumberController.instance.SpawnProduceGoldNumber(produceGold,transform.position);
    }

    public void BarnCheck()
    {
        Collider2D[] nearbyBuildings = Physics2D.OverlapBoxAll(transform.position, new Vector2(4,4), 0f);
        foreach (Collider2D collider in nearbyBuildings)
        {
            Barn barn = collider.GetComponent<Barn>();
            if(barn != null && barn.buildingState == BuildingState.Enable)
            {
                produceGold += barnPrefab.additionGold;
            }
        }
    }


}

/*
 * Each production replaces the building returned by GetRightBuilding with a random one from the
 * card shop's building list. The new building goes in the same cell, starts disabled and is marked
 * as a start building, with an effect and a sound. With relic 41 the new building's goldCost is
 * paid out as gold.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.TextCore;

public class WizardCollege : Building
{
    private List<Building> buildings;
    public GameObject effect;
    public AudioClip sound;

    protected override void BuildingSpecialEnable()
    {
    }
    protected override void BuildingSpecialProduce()
    {
        // A new list is built from the shop's list on each production.
        buildings = new List<Building>(CardShopManager.instance.buildingList);
        Building buildingToDisable = GetRightBuilding();

        if(buildingToDisable != null)//任意建筑功能
        {
            // The cell is read before the old building is destroyed, since it is needed to place
            // the new one.
            Cell cell = buildingToDisable.currentCell;
            if(buildings != null)
            {
                int randomNumber = UnityEngine.Random.Range(0,buildings.Count);
                Building buildingToBuild = buildings[randomNumber];
                buildingToDisable.TransitionToDisable();
                Instantiate(effect, buildingToDisable.transform.position, Quaternion.identity);
                AudioManager.Instance.PlayUISound(sound);
                Destroy(buildingToDisable.gameObject);
                // Instantiating the component clones the whole prefab GameObject.
                Building newBuilding = Instantiate(buildingToBuild.GetComponent<Building>());
                newBuilding.gameObject.SetActive(true);
                newBuilding.isStartBuilding = true;
                newBuilding.TransitionToDisable();
                cell.AddCellBuilding(newBuilding);

                if (RelicManager.instance.CheckRelicActive(41))//蜕皮遗物
                {
                        GoldManager.Instance.AddGold(newBuilding.goldCost);
                        ProduceNumberController.instance.SpawnProduceGoldNumber(newBuilding.goldCost,transform.position);
                }
            }
            else
            {
                Debug.Log("建筑列表错误地失踪");
            }
        }  
    }


}

/// <summary>
/// Surge counts the buildings in the manager's list whose current soul has reached their soul limit
/// and grants goldPerBuilding gold for each one, showing the total as a floating number.
/// </summary>
public class Commander_19_Treasure : Building
{
    public int goldPerBuilding;

    protected override void BuildingSpecialSacrifice()
    {
        if (this.costSoul != 0)
        {
            while (this.currentSoul >= this.costSoul)
            {
                this.currentSoul -= this.costSoul;
            }
        }
    }

    protected override void BuildingSpecialSurge()
    {
        int fullBuildingCount = 0;
        foreach (Building building in buildingManager.buildingList)
        {
            if (building.currentSoul >= building.soulLimit)
            {
                fullBuildingCount++;
            }
        }

        // With 3 full buildings and goldPerBuilding 5, 15 gold is added. When no building is full,
        // nothing is added or shown.
        if (fullBuildingCount > 0)
        {
            GoldManager.Instance.AddGold(fullBuildingCount * goldPerBuilding, true);
            ProduceNumberController.instance.SpawnProduceGoldNumber(fullBuildingCount * goldPerBuilding, this.transform.position);
        }
    }

    protected override void BuildingSpecialSell()
    {
    }
}

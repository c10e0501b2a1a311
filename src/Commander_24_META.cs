/*
 * Its battle cry counts buildings whose nameKey is BuildingName_170 and ends the game in success
 * once seven or more are present. Production and sale do nothing.
 */
using UnityEngine;

public class Commander_24_META : Building
{
    protected override void BuildingSpecialAwake()
    {
    }

    protected override void BuildingSpecialProduce()
    {
    }

    protected override void BuildingSpecialBattleCry()
    {
        int num = 0;
        foreach (Building building in buildingManager.buildingList)
        {
            if (building.nameKey == "BuildingName_170")
            {
                num += 1;
            }
        }

        if (num >= 7)
        {
            GameManager.Instance.GameEndSuccess();
        }
    }

    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }

    void SellEffect()
    {
    }
}

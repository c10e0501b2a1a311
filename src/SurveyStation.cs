/*
 * Selling it raises the overdrive building cap by one and refreshes the display; its production
 * does nothing.
 */
using UnityEngine;

public class SurveyStation : Building
{
    protected override void BuildingSpecialAwake()
    {

    }

    protected override void BuildingSpecialSell()
    {
        BuildingManager.instance.MaxOverdriveBuildings += 1;
        BuildingManager.instance.UpdateOverdriveText();
    }

    protected override void BuildingSpecialProduce()
    {

    }
}

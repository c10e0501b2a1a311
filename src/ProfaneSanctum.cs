/*
 * Gains addSoul each time it is siphoned. With relic 116 active, it gains 30 more when it is the
 * only ProfaneSanctum in its line.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProfaneSanctum : Building
{
    public int addSoul;

    protected override void BuildingSpecialBeSiphoned(int siphonSoul)
    {
        AddSoul(addSoul);
        if (relicManager.CheckRelicActive(116))
        {
            int profaneSanctumCount = 0;
            List<Building> linebuilding = GetBuildingsInLine();
            foreach (Building building in linebuilding)
            {
                // The line list includes this building, so a count of 1 means no other sanctum
                // shares the line.
                if (building.GetComponent<ProfaneSanctum>())
                {
                    profaneSanctumCount++;
                }
            }
            if (profaneSanctumCount == 1)
            {
                AddSoul(30);
            }
        }
    }

    protected override void BuildingSpecialSacrifice()
    {

    }

    protected override void BuildingSpecialSurge()
    {

    }
}

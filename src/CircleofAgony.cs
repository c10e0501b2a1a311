/*
 * On surge it adds atkPercent to the portal's shared ATKBonus. Its sacrifice hook does nothing.
 */
using UnityEngine;

public class CircleofAgony : Building
{
    public float atkPercent;
    protected override void BuildingSpecialSacrifice()
    {
        
    }

    protected override void BuildingSpecialSurge()
    {
        float thisAtkPercent = atkPercent;
        // If relic 118 is active and this is the only CircleofAgony in the list, the bonus is
        // tripled. For example, 0.1 becomes 0.1 + 0.2 = 0.3.
        if (relicManager.CheckRelicActive(118))
        {
            int circleCount = 0;
            foreach (Building building in buildingManager.buildingList)
            {
                if (building.GetComponent<CircleofAgony>())
                {
                    circleCount += 1;
                }
            }

            if (circleCount == 1)
            {
                thisAtkPercent += atkPercent * 2;
            }
        }

        portalManager.ATKBonus += thisAtkPercent;
    }
}

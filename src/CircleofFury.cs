/*
 * On surge it adds hpPercent to the portal's shared HPBonus. Its sacrifice hook does nothing.
 */
using UnityEngine;

public class CircleofFury : Building
{
    public float hpPercent;
    protected override void BuildingSpecialSacrifice()
    {
        
    }

    protected override void BuildingSpecialSurge()
    {
        float thisHpPercent = hpPercent;
        // If relic 117 is active and this is the only CircleofFury in the list, the bonus is
        // tripled. For example, 0.1 becomes 0.3.
        if (relicManager.CheckRelicActive(117))
        {
            int circleCount = 0;
            foreach (Building building in buildingManager.buildingList)
            {
                if (building.GetComponent<CircleofFury>())
                {
                    circleCount += 1;
                }
            }

            if (circleCount == 1)
            {
                thisHpPercent += hpPercent * 2;
            }
        }

        portalManager.HPBonus += thisHpPercent;
    }
}

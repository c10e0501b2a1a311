/*
 * Soul building whose surge siphons from every other building in its line, but only while relic
 * 115 is active. Start also enables surging under that relic.
 */
using System.Collections.Generic;
using UnityEngine;

public class DefiledTree : Building
{
    public int addSoul;

    protected override void BuildingSpecialStart()
    {
        // canSurge is only ever set to true here and never cleared, so without the relic the base
        // value stands.
        if (relicManager.CheckRelicActive(115))
        {
            canSurge = true;
        }
    }

    protected override void BuildingSpecialSacrifice()
    {

    }

    protected override void BuildingSpecialSurge() 
    {
        if (RelicManager.instance.CheckRelicActive(115))
        {
            List<Building> buildingsInLine = GetBuildingsInLine();
            // The line list includes this building, so it is removed first to keep it from
            // siphoning itself.
            buildingsInLine.Remove(this);
            if (buildingsInLine.Count == 0)
            {
                return;
            }
            else
            {
                foreach (Building building in buildingsInLine)
                {
                    // 确保不会对已经删除或不存在的建筑调用
                    if (building != null)
                    {
                        Siphon(building);
                    }
                }
            }
        }
    }
}

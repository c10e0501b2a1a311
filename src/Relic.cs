using System;
using UnityEngine;

/// <summary>
/// One row of Table/Relic as RelicManager loads it. The list columns (shopLevels,
/// blockCommanderID, raceID) are '|'-separated in the table. icon and rewardBuilding are loaded
/// from iconPath and rewardBuildingPath.
/// </summary>
[Serializable]
public class Relic
{
    public int id;
    public string nameKey;
    public string iconPath;
    public string descKey;
    public int[] shopLevels;
    public int[] blockCommanderID;
    public int[] raceID;
    public bool canStack;
    public string rewardBuildingPath;
    public int rewardBuildingCount;
    public string displayBuildingPath;
    public Sprite icon;
    public Building rewardBuilding;
}

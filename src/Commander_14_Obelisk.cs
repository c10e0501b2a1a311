/*
 * Building whose sacrifice spends souls in whole multiples of costSoul, and whose surge grants one
 * reward card of the pens building.
 */
using UnityEngine;

public class Commander_14_Obelisk : Building
{
    public Building pens;
    protected override void BuildingSpecialSacrifice()
    {
        if (costSoul == 0) return;

        while (currentSoul >= costSoul)
        {
            currentSoul -= costSoul;
        }
    }
    protected override void BuildingSpecialSurge()
    {
        RewardCardManager.Instance.AddRewardBuilding(pens,1);
    }
}

/*
 * Barn building that produces nothing itself; its additionGold is read by nearby gold buildings.
 */
using UnityEngine;

public class Barn : Building
{
    public int additionGold;
    protected override void BuildingSpecialProduce()
    {
    }
}

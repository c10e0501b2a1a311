/*
 * Throne building whose surge spawns one unit through SpawnUnit with a null argument; its
 * sacrifice is empty.
 */
using UnityEngine;

public class Commander_11_ReignThrone : Building
{
    protected override void BuildingSpecialSacrifice()
    {

    }
    protected override void BuildingSpecialSurge()
    {
        SpawnUnit(null);
    }
}

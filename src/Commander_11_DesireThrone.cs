/*
 * Throne building with empty sacrifice and surge hooks.
 */
using UnityEngine;

public class Commander_11_DesireThrone : Building
{
    protected override void BuildingSpecialSacrifice()
    {

    }
    protected override void BuildingSpecialSurge()
    {

    }
}

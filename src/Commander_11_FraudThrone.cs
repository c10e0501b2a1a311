/*
 * Throne building whose sacrifice spends souls to cut the current commander's skill cooldown.
 */
using UnityEngine;

public class Commander_11_FraudThrone : Building
{
    protected override void BuildingSpecialSacrifice()
    {
        // Each payment of costSoul takes 5 off the cooldown, and payments stop when souls run
        // short or the cooldown drops below 6. Example: 10 souls, cost 3 and cooldown 12 give two
        // payments, ending at 4 souls and cooldown 2.
        while (currentSoul >= costSoul && CommanderManager.instance.currentCommander.skillCoolDown >= 6f)
        {
            currentSoul -= costSoul;
            CommanderManager.instance.currentCommander.skillCoolDown -= 5f;
        }
    }
    protected override void BuildingSpecialSurge()
    {

    }
}

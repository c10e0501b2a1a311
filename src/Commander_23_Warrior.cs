/*
 * Melee commander unit on SoldierAI that starts with 5 extra parried hits and hides its shield
 * object once parryDamageCount reaches zero.
 */
using UnityEngine;

public class Commander_23_Warrior : Unit
{
    public GameObject shield;
    protected override void UnitSpecialStart()
    {
        parryDamageCount += 5;
    }

    protected override void UnitSpecialUpdate()
    {
        if(parryDamageCount <= 0)
        {
            shield.gameObject.SetActive(false);
        }
        SoldierAI();
    }
}

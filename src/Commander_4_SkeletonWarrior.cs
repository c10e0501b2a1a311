/*
 * Melee commander unit that shows its spawn effect, if one is assigned, and gains health from the
 * current commander's necro spire count.
 */
using UnityEngine;

public class Commander_4_SkeletonWarrior : Unit
{
    public GameObject bornEffect;
    protected override void UnitSpecialStart()
    {
        if(bornEffect!=null)
            bornEffect.SetActive(true);

        Commander_4 comm4 = CommanderManager.instance.currentCommander.GetComponent<Commander_4>();
        if (comm4 != null)
        {
            // Each spire adds half of basic HP to max and current HP, rounded up; 3 spires with 40
            // basic HP add 60.
            int count = comm4.NecroSpireCount;
            maxHP += Mathf.CeilToInt(count * basicHP / 2);
            currentHP += Mathf.CeilToInt(count * basicHP / 2);
        }
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }
}

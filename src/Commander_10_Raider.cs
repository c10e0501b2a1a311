/*
 * Melee commander unit on SoldierAI that earns gold from raids. Whenever its attack effect runs
 * against a target with a Building component, addGold goes to GoldManager and a floating gold
 * number appears at the raider. Both manager references are cached in Start.
 */
using UnityEngine;

public class Commander_10_Raider : Unit
{
    public int addGold;
    ProduceNumberController produceNumberController;
    GoldManager goldManager;
    protected override void UnitSpecialStart()
    {
        produceNumberController = ProduceNumberController.instance;
        goldManager = GoldManager.Instance;
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }

    protected override void UnitSpecialAttackEffect()
    {
        if(target != null && target.GetComponent<Building>())
        {
            goldManager.AddGold(addGold, false);
            produceNumberController.SpawnProduceGoldNumber(addGold, transform.position);
        }
    }
}

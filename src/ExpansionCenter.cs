/*
 * On battle cry, adds AddAmout to the parts stock when stock is below half the cap, and otherwise
 * raises the cap by the same amount. Production does nothing. The PartsManager reference is cached
 * in Awake, before the battle cry reads it.
 */
using UnityEngine;

public class ExpansionCenter : Building
{
    public int AddAmout; //增加量
    public PartsManager partsManager;
    protected override void BuildingSpecialAwake()
    {
        partsManager = PartsManager.instance;
    }

    protected override void BuildingSpecialBattleCry()
    {
        int currentParts = partsManager.currentPartsAmount;
        int currentPartsLimit = partsManager.currentPartsLimit;
        // The halving is integer division: with a limit of 15 the threshold is 7, so 6 parts adds
        // stock and 7 parts raises the cap.
        if (currentParts < currentPartsLimit / 2)
        {
            partsManager.AddParts(AddAmout);
            string produceText = $"<color=#28FFEF>+{AddAmout.ToString()}<sprite=7></color>";
            ProduceNumberController.instance.SpawnProduceText(produceText, transform.position);
        }
        else
        {
            partsManager.AddPartsLimit(AddAmout);
            string produceText = $"<color=#85B6FF>+{AddAmout.ToString()}<sprite=8></color>";
            ProduceNumberController.instance.SpawnProduceText(produceText, transform.position);
        }
    }

    protected override void BuildingSpecialProduce()
    {

    }
}

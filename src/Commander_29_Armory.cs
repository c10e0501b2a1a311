/*
 * Spends parts whenever enough are held and spawns its unit. Under overdrive the unit gets extra
 * health, the building's own explodeRate rises and its description is rewritten. Otherwise
 * SpawnUnit receives null.
 */
using UnityEngine;
using TMPro;

public class Commander_29_Armory : Building
{
    protected override void BuildingSpecialAwake()
    {
    }
    protected override void BuildingSpecialProduce()
    {
        if (PartsManager.instance.currentPartsAmount >= currentInputCost)
        {
            PartsManager.instance.SubParts(currentInputCost);

            if (isOverdrive)
            {
                var newUnit = Instantiate(unitPrefab);
                // This adds three times basicHP, so basicHP 100 and maxHP 100 become 400, and
                // currentHP is set to match.
                newUnit.maxHP = newUnit.maxHP + newUnit.basicHP * 3;
                newUnit.currentHP = newUnit.maxHP;
                SpawnUnit(newUnit);
                Destroy(newUnit.gameObject);
                // Each overdrive production adds 2. The description shows this building's rate
                // plus buildingManager.explodeRate.
                explodeRate = explodeRate + 2;
                this.specialDescText = LanguageDynamic.CombineText("BuildingCardDesc_188") + "\n" + LanguageDynamic.CombineText("BuildingSpecialDesc_187", explodeRate + buildingManager.explodeRate);
            }
            else
            {
                SpawnUnit(null);
            }
        }
    }
    protected override void BuildingSpecialBattleCry()
    {

    }
    protected override void BuildingSpecialSell()
    {
        SellEffect();
    }
    private void SellEffect()
    {

    }
}

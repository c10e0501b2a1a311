/*
 * Grants soul when the building is bought, and has the building to its right siphon from it when
 * it is sold. The awake hook caches the Unit on the same object. The sacrifice, surge and
 * disable-update hooks are empty.
 */
using System.Collections.Generic;
using UnityEngine;


public class Abattoir : Building
{
    public int addSoulOnPurchase;

    [HideInInspector] public Unit unitScript;

    private bool dieEffectDone;

    protected override void BuildingSpecialAwake()
    {
        unitScript = GetComponent<Unit>();
    }

    protected override void BuildingSpecialBattleCry()
    {
        AddSoul(addSoulOnPurchase,flyToUI: true);
    }

    protected override void BuildingSpecialSacrifice()
    {

    }

    protected override void BuildingSpecialSurge()
    {

    }

    protected override void BuildingSpecialDisableUpdate()
    {

    }

    protected override void BuildingSpecialSell()
    {
        Building rightBuilding = GetRightBuilding();
        if (rightBuilding != null)
        {
            rightBuilding.Siphon(this);
        }
    }

    /// <summary>
    /// Works on a copy so that removing itself leaves buildingManager.buildingList unchanged. With
    /// no other buildings it returns before Random.Range, whose integer form excludes the count.
    /// The chosen building dies by taking damage equal to its current HP.
    /// </summary>
    private void DestroyRandomBuilding()
    {
        List<Building> buildingList = new List<Building>(buildingManager.buildingList);
        
        buildingList.Remove(this);
        int count = buildingList.Count;

        if (count <= 0)
            return;

        int randomIndex = Random.Range(0, count);
        

        Building buildingToKill = buildingList[randomIndex];
        if (buildingToKill == null)
            return;

        Unit unit = buildingToKill.GetComponent<Unit>();
        if (unit == null)
            return;
        unit.TakeDamage(unit.currentHP);
    }
}

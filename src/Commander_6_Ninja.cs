/*
 * Ranged commander unit driven by the archer AI; each shot spawns a Bullet aimed at the target's
 * current position, carrying this unit's faction, attack, armour flag, a reference to itself, its
 * name key and its life-steal flag.
 */
using UnityEngine;

public class Commander_6_Ninja : Unit
{
    protected override void UnitSpecialStart()
    {
        
    }

    public GameObject bulletPrefab;
    protected override void UnitSpecialUpdate()
    {
        ArcherAI();
    }

    private void FireBullet()
    {
        if (target != null && target.GetComponent<Unit>() != null)
        {
            GameObject arrowObj = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity);
            Bullet arrow = arrowObj.GetComponent<Bullet>();
            arrow.faction = faction;
            arrow.atk = currentAtk;
            arrow.antiArmour = antiArmour;
            arrow.parentUnit = this;
            arrow.parentUnitNameKey = nameKey;
            arrow.stealHP = stealHealth;
            arrow.SetTargetPosition(target.position);
        }
    }
}

/*
 * Ranged commander unit on ArcherAI that fires Bullet projectiles from firePoint. Each bullet aims
 * at the target's position when fired and inherits faction, attack, anti-armour, owner and life
 * steal.
 */
using UnityEngine;

public class Commander_18_FireDemon : Unit
{
    public GameObject bulletPrefab; // 子弹预制体


    protected override void UnitSpecialStart()
    {
        
    }

    protected override void UnitSpecialUpdate()
    {
        ArcherAI();
    }

    void FireBullet()
    {
        if (target != null && target.GetComponent<Unit>() != null)
        {
            Bullet bullet = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity).GetComponent<Bullet>();
            bullet.faction = faction;
            bullet.atk = currentAtk;
            bullet.antiArmour = antiArmour;
            bullet.parentUnit = this;
            bullet.stealHP = stealHealth;
            bullet.SetTargetPosition(target.position);
        }
    }
}

/*
 * Archer-AI commander unit whose shots are Bullets aimed at the target's current position. Only
 * faction, attack and the armour flag are copied onto them, so no parent unit or life steal is
 * set.
 */
using UnityEngine;

public class Commander_4_SkeletonArcher : Unit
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
            arrow.SetTargetPosition(target.position);
        }
    }
}

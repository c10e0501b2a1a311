/*
 * Ranged unit using the archer AI; each shot is a Bullet aimed at the target's current position,
 * carrying a reference to this unit, its faction, attack and armour flag, but no life steal or
 * name key.
 */
using UnityEngine;

public class Dragon : Unit
{
    public GameObject bulletPrefab;

    protected override void UnitSpecialUpdate()
    {
        ArcherAI();
    }

    private void FireBullet()
    {
        if (target != null && target.GetComponent<Unit>() != null)
        {
            GameObject ballObj = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity);
            Bullet ball = ballObj.GetComponent<Bullet>();
            ball.parentUnit = this;
            ball.faction = faction;
            ball.atk = currentAtk;
            ball.antiArmour = antiArmour;
            ball.SetTargetPosition(target.position);
        }
    }
}

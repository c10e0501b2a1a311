/*
 * Ranged unit driven by ArcherAI. FireBullet fires only when the target has a Unit component. It
 * spawns a Bullet at firePoint, copies faction, attack, armour piercing, owner and lifesteal onto
 * it, and aims it at the target's position at the time of the call: a Vector3 copy that doesn't
 * follow later movement.
 */
using UnityEngine;

public class Elf_Fairy : Unit
{
    public GameObject bulletPrefab;

    protected override void UnitSpecialStart()
    {

    }

    protected override void UnitSpecialUpdate()
    {
        ArcherAI();
    }

    private void FireBullet()
    {
        if (target != null)
        {
            Unit _targetUnit = target.GetComponent<Unit>();
            if (_targetUnit != null)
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
}

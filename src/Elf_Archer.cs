/*
 * Ranged unit that runs ArcherAI each update. FireBullet fires only while the target carries a
 * Unit component. It spawns the arrow prefab at firePoint and copies faction, attack, armour
 * piercing and owner onto its Arrow. It then calls Fire with the unit's own position and the
 * target Transform.
 */
using UnityEngine;

public class Elf_Archer : Unit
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
                GameObject bulletGameObject = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity);
                Arrow bullet = bulletGameObject.GetComponent<Arrow>();
                bullet.faction = faction;
                bullet.atk = currentAtk;
                bullet.parentUnit = this;
                bullet.antiArmour = antiArmour;
                bullet.Fire(transform.position, target);
            }
        }
    }
}

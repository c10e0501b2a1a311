/*
 * Ranged commander unit on ArcherAI that copies itself every 30 s while alive, using
 * SpawnArmyUnitWithoutBonus at its own position. FireBullet launches a Bullet toward the target's
 * position at the moment of firing. The bullet carries the clown's attack, anti-armour, owner and
 * life-steal settings.
 */
using UnityEngine;

public class Commander_17_Clown : Unit
{
    public GameObject bulletPrefab; // 子弹预制体
    float copyTimer;
    protected override void UnitSpecialStart()
    {
        copyTimer = 0;
    }
   

    protected override void UnitSpecialUpdate()
    {
        // 记录通过的时间
        copyTimer += Time.deltaTime;

        // 如果通过了30秒复制自己
        if (copyTimer >= 30 && currentHP > 0f)
        {
            // The timer is reset before spawning, so each clown makes at most one copy per 30 s.
            copyTimer = 0;

            UnitManager.instance.SpawnArmyUnitWithoutBonus(this, transform.position);
        }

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

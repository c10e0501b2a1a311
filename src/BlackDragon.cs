/*
 * Ranged unit using the archer AI that fires Bullet projectiles at the target's current position,
 * and gains extra health on Brutal Plus stages.
 */
using UnityEngine;

public class BlackDragon : Unit
{
    public GameObject bulletPrefab;
    protected override void UnitSpecialStart()
    {
        // Adds 5% of max HP per brutal level, rounded up, then refills current HP; for example 200
        // max HP at level 3 gives 200 + ceil(30) = 230.
        if (stageManager.currentChosenStage.isBrutalPlus)
        {
            //加血
            maxHP += Mathf.CeilToInt(maxHP * 0.05f * StageManager.instance.currentChosenStage.brutalLevel);
            currentHP = maxHP;
        }
    }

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
            ball.faction = faction;
            ball.atk = currentAtk;
            ball.antiArmour = antiArmour;
            ball.parentUnit = this;
            ball.stealHP = stealHealth;
            ball.SetTargetPosition(target.position);
        }
    }
}

/*
 * Unit that switches between SoldierAI and ArcherAI according to its melee flag. For army Scouts,
 * relic 101 turns melee on at start and also adds HP and armour. A one-time death step grants
 * parts through relic 102.
 */
using UnityEngine;

public class Scout : Unit
{
    public GameObject bulletPrefab;
    private bool deathEffectDone = false;

    protected override void UnitSpecialStart()
    {
        if (faction != Faction.Army)
        {
            return;
        }
        int level = 0;
        if (relicManager.CheckRelicActive(101))
        {
            level = level + 1;
        }
        if (masteryManager.CheckRelicActive(101))
        {
            level = level + 1;
        }
        if (level > 0)
        {
            // At level 1 or 2 the attack range becomes 0.8, maxHP gains basicHP per level and HP
            // is refilled. Armour is multiplied by level + 1, so armour 2 becomes 6 at level 2.
            melee = true;
            SetAttackRange(0.8f);
            maxHP = maxHP + basicHP * level;
            currentHP = maxHP;
            armour = armour + armour * level;
        }

    }

    protected override void UnitSpecialUpdate()
    {
        if (melee)
            SoldierAI();
        else
            ArcherAI();

        if (faction != Faction.Army)
        {
            return;
        }
        if (currentHP <= 0 && !deathEffectDone)
        {
            // Set first so the reward is granted only once, even though HP stays at or below 0 on
            // later updates.
            deathEffectDone = true;
            int level = 0;
            if (relicManager.CheckRelicActive(102))
            {
                level = level + 1;
            }
            if (masteryManager.CheckRelicActive(102))
            {
                level = level + 1;
            }
            if (level > 0)
            {
                // Grants 6 parts per source (6 or 12) and shows the amount as a floating rich-text
                // label at the Scout's position.
                PartsManager.instance.AddParts(6 * level, false);
                string produceText = "<color=#28FFEF>+" + (6 * level).ToString() + "<sprite=7></color>";
                ProduceNumberController.instance.SpawnProduceText(produceText, transform.position);
            }
        }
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

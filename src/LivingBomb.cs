/*
 * Suicide unit with its own update loop in place of SoldierAI. It looks for a target on a
 * cooldown, walks toward it, and once within reach calls Explode. Explode spawns a Bullet_Blast
 * carrying the bomb's attack and then removes the bomb. Army relics 68 and 69 boost speed and
 * armour at start, and relic 70 enlarges the blast.
 */
using UnityEngine;

public class LivingBomb : Unit
{
    public Bullet_Blast blastPrefab;

    protected override void UnitSpecialStart()
    {

        if (faction != Faction.Army)
        {
            return;
        }
        int level = 0;
        if (relicManager.CheckRelicActive(68))
        {
            level = level + 1;
        }
        if (masteryManager.CheckRelicActive(68))
        {
            level = level + 1;
        }
        // The speed multiplier is chosen by source count, not stacked: one source gives ×3 and
        // both give ×5.
        if (level == 1)
        {
            SetSpeed(moveSpeed * 3);
        }
        if (level == 2)
        {
            SetSpeed(moveSpeed * 5);
        }

        if (relicManager.CheckRelicActive(69))
        {
            armour += 100;
        }
        if (masteryManager.CheckRelicActive(69))
        {
            armour += 100;
        }

    }

    protected override void UnitSpecialUpdate()
    {

        if (target == null)
        {
            if (Time.time - lastFindTargetTime >= findTargetCooldown)
            {
                FindTarget();
                lastFindTargetTime = Time.time;
            }
        }
        else
        {
            // Until AttackTimer reaches attackCooldown, the bomb neither moves nor explodes.
            if (AttackTimer < attackCooldown)
            {
                return;
            }

            float distance = Vector2.Distance(transform.position, target.position);
            float targetRadius = target.GetComponent<Unit>().radius;

            // Reach includes the target's radius. With attackRange 0.5 and a target radius of 0.3,
            // the bomb explodes within 0.8 units.
            if (distance <= attackRange + targetRadius)
            {
                Explode();
            }
            else
            {
                TryToReTarget();
                MoveTowardsTarget();
            }
        }


    }

    public void Explode()
    {
        PlayAttackSound();
        Bullet_Blast blast = Instantiate(blastPrefab, transform.position, Quaternion.identity);
        blast.faction = faction;
        blast.damage = currentAtk;
        blast.antiArmour = antiArmour;
        blast.parentUnit = this;
        blast.parentUnitNameKey = "UnitName_16";
        blast.groundOnly = groundOnly;
        if (faction == Faction.Army)
        {
            // The multiplier starts from the blast's scaleAdjustToArea. Relic 70 replaces it with
            // 1.58 for one source or 2 for both, and the blast's current scale is multiplied by
            // the result. Non-army bombs skip this step and keep the blast's scale.
            float scaleMultiplier = blast.scaleAdjustToArea;
            int level = 0;

            if (relicManager.CheckRelicActive(70))
            {
                level = level + 1;
            }
            if (masteryManager.CheckRelicActive(70))
            {
                level = level + 1;
            }
            if (level == 1)
            {
                scaleMultiplier = 1.58f;
            }
            if (level == 2)
            {
                scaleMultiplier = 2f;
            }

            blast.gameObject.transform.localScale = blast.gameObject.transform.localScale * scaleMultiplier;

        }
        Die();
        Destroy(gameObject);

    }
}

/*
 * Suicide unit with its own loop in place of the shared archer or soldier AI. It finds a target
 * and walks to it; once in range and off cooldown, it spawns a blast at its own position, then
 * dies and destroys its object. Relic 96 enlarges that blast for Army units.
 */
using UnityEngine;

public class Grenadier : Unit
{
    private float scaleAdjust = 1f;
    public Bullet_Blast blastPrefab;

    protected override void UnitSpecialUpdate()
    {
        //目标死亡
        if (target == null)
        {
            // Target search is throttled by findTargetCooldown; the frame that searches returns at
            // once, so a found target is acted on in the next frame.
            if (Time.time - lastFindTargetTime >= findTargetCooldown)
            {
                FindTarget();
                lastFindTargetTime = Time.time;
                return;
            }
        }

        //有目标
        if (target != null)
        {
            // While the attack timer is below cooldown, the unit neither moves nor explodes.
            if (AttackTimer < attackCooldown)
            {
                return;
            }

            float distance = Vector2.Distance(transform.position, target.position);
            float targetRadius = target.GetComponent<Unit>().radius;

            // Range includes the target's radius, so attack range 1 against a target of radius 0.5
            // triggers within 1.5 units.
            if (distance <= attackRange + targetRadius)
            {
                if (faction == Faction.Army)
                {
                    // One relic 96 source scales the blast by 1.58 and two by 2; with none,
                    // scaleAdjust stays 1.
                    int relicCount = 0;
                    if (relicManager.CheckRelicActive(96))
                    {
                        relicCount++;
                    }
                    if (masteryManager.CheckRelicActive(96))
                    {
                        relicCount++;
                    }
                    if (relicCount == 1)
                    {
                        scaleAdjust = 1.58f;
                    }
                    if (relicCount == 2)
                    {
                        scaleAdjust = 2f;
                    }
                }

                PlayAttackSound();

                Bullet_Blast blast = Instantiate(blastPrefab, transform.position, Quaternion.identity);
                blast.faction = faction;
                blast.damage = currentAtk;
                blast.antiArmour = antiArmour;
                blast.parentUnit = this;
                blast.groundOnly = groundOnly;
                blast.parentUnitNameKey = nameKey;
                // Multiplies the new instance's prefab scale, so a scale of 1 becomes 1.58 or 2.
                blast.gameObject.transform.localScale *= scaleAdjust;
                Die();
                Destroy(gameObject);
            }
            else
            {
                TryToReTarget();
                MoveTowardsTarget();
            }

        }
    }
}

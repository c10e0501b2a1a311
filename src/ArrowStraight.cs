/*
 * Fires a straight-line projectile at targetPosition with constant velocity and keeps it pointed
 * along that velocity. When it touches a unit other than its shooter, it damages enemies, or
 * friends too when harmFriend is set. Damage gets shooter-specific relic bonuses keyed by
 * parentUnitNameKey, is reduced by armour to no less than 1, and heals the shooter by the amount
 * dealt when life steal is on. pierceCount lets the arrow pass through that many units before it
 * is destroyed.
 */
using UnityEngine;

public class ArrowStraight : Bullet
{

    protected override void BulletSpecialStart()
    {
        // targetPosition must be set through SetTargetPosition before Start runs; otherwise the
        // arrow heads toward the world origin.
        Vector3 direction = (targetPosition - transform.position).normalized;
        GetComponent<Rigidbody2D>().velocity = direction * arrowSpeed;

    }
    protected override void BulletSpecialUpdate()
    {
        // The cast through Vector2 drops z, so the angle comes from the velocity in the x-y plane.
        Vector3 direction = (Vector3)(Vector2)(transform.position + (Vector3)GetComponent<Rigidbody2D>().velocity * Time.fixedDeltaTime) - transform.position;

        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer != unitLayer)
        {
            return;
        }

        Unit enemyUnit = other.GetComponent<Unit>();
        if (enemyUnit != null)
        {

            //不碰击打者本体
            if (parentUnit != null && enemyUnit == parentUnit)
            {
                return;
            }

            bool canCauseDamage = false;
            //敌方箭矢
            if (enemyUnit.faction != faction || harmFriend)
            {
                canCauseDamage = true;
            }

            if (canCauseDamage)
            {
                float damage = atk;

                // Two active sources still give only double damage, because the flags are OR'ed.
                if (parentUnitNameKey == "UnitName_32" && faction == Faction.Army) //贯穿前置条件：士兵箭矢
                {
                    if (enemyUnit.armour == 0 && !enemyUnit.isBuilding)
                    {
                        bool _98active = RelicManager.instance.CheckRelicActive(98);
                        bool _98activeMastery = MasteryManager.instance.CheckRelicActive(98);
                        //凿贯箭矢： 对无甲单位始终造成2倍伤害。
                        if (_98active || _98activeMastery)
                        {
                            damage = atk * 2;
                        }
                    }
                }

                if (parentUnitNameKey == "UnitName_35" && faction == Faction.Army)  //阿尔西比亚德：敌方非飞行生物+1atk
                {
                    if (!enemyUnit.fly)
                    {
                        // Each active source adds the full atk once, so atk 10 becomes 20 with one
                        // source and 30 with both.
                        int sourceCount = 0;
                        bool _105active = RelicManager.instance.CheckRelicActive(105);
                        bool _105activeMastery = MasteryManager.instance.CheckRelicActive(105);
                        if (_105active)
                        {
                            sourceCount += 1;
                        }
                        if (_105activeMastery)
                        {
                            sourceCount += 1;
                        }
                        damage += atk * sourceCount;
                    }
                }

                if (parentUnitNameKey == "UnitName_53" && enemyUnit.GetComponent<Building>() == null)
                {
                    // Adds ten times the target's current HP, read before this hit lands. This
                    // applies to any non-building target, on top of the other bonuses.
                    damage += enemyUnit.currentHP * 10;
                }



                if (antiArmour)
                {
                    enemyUnit.TakeDamage(damage, true, true);

                    stealHPforParentUnit(damage);

                }

                else
                {
                    // Example: damage 10 against armour 3 deals 7, and against armour 12 deals 1.
                    // The life-steal amount matches what was dealt.
                    float realharm = damage - enemyUnit.armour;

                    if (realharm > 1)
                    {
                        enemyUnit.TakeDamage(realharm, true, true);
                        stealHPforParentUnit(realharm);
                    }
                    else
                    {
                        enemyUnit.TakeDamage(1f, true, true);
                        stealHPforParentUnit(1);
                    }

                }

                if (enemyUnit.currentHP <= 0f)
                {
                    Relic_Gunner();
                }

                // Each hit uses up one pierce, so a pierceCount of 2 lets the arrow hit three
                // units and it is destroyed on the third. With destroyOnCollider false, only the
                // base lifetime removes it.
                if (pierceCount > 0)
                {
                    pierceCount -= 1;
                }
                else if (destroyOnCollider)
                {
                    Destroy(gameObject);
                }
            }
        }
    }

    private void Relic_Gunner()
    {
        if (faction != Faction.Army)
        {
            return;
        }

        if (parentUnit != null)
        {
            if (parentUnit.nameKey == "UnitName_29")
            {
                bool _93active = RelicManager.instance.CheckRelicActive(93);
                bool _93activeMastery = MasteryManager.instance.CheckRelicActive(93);

                //野铳： 致死时回复自身最大生命。
                if (_93active)
                {
                    // Each active source raises the shooter's maxHP by 20 before the heal, so the
                    // heal is for the increased maximum.
                    parentUnit.maxHP += 20;

                }

                if (_93activeMastery)
                {
                    parentUnit.maxHP += 20;

                }

                if (_93active || _93activeMastery)
                {
                    parentUnit.RecoverHP(parentUnit.maxHP, true, true);
                }
            }
        }
    }

}

/*
 * Explosion spawned by projectiles. After harmTime it makes one overlap query shaped like
 * harmCollider and damages every enemy unit inside. After createAreaTime it may spawn a lingering
 * DamageArea, and it destroys itself at lifeTime. Spawners set faction, damage, antiArmour,
 * parentUnit and bonuses right after Instantiate. Relic helpers, chosen by the shooter's component
 * or name key, raise the shared damage field for one target and the loop restores it afterwards;
 * the grenadier helper instead heals army units caught in the blast.
 */
using UnityEngine;

public class Bullet_Blast : MonoBehaviour
{
    [HideInInspector]
    public Faction faction;
    [HideInInspector]
    public bool groundOnly;
    public float harmTime = 0.5f;
    public float createAreaTime = 1;
    public Collider2D harmCollider;
    public bool antiArmour;
    public Unit parentUnit;
    [HideInInspector]
    public string parentUnitNameKey;

    private float timer;

    public float lifeTime=3;
    public float damage = 25;
    private bool hasCausedDamage;
    private bool hasCreatedArea;

    public DamageArea area;
    public float scaleAdjustToArea = 1;

    public AudioClip blastSound;

    [HideInInspector]
    public float buildingDamageBonus = 0;
    private void Start()
    {
        timer = 0;
        if (blastSound != null)
        {
            AudioManager.Instance.PlaySFXWithDistance(blastSound, transform.position);
        }
    }

    private void Update()
    {
        timer += Time.deltaTime;

        // The flag makes the hit happen exactly once, on the first frame at or after harmTime.
        if (timer >= harmTime && !hasCausedDamage)
        {
            Collider2D[] colliders;

            if (harmCollider is BoxCollider2D)
            {
                BoxCollider2D boxcollider = harmCollider as BoxCollider2D;

                Vector2 size = boxcollider.size;
                // The box query uses the collider's local size and offset added to the world
                // position, rotated by the transform's z angle.
                Vector2 center = boxcollider.offset + (Vector2)boxcollider.transform.position;

                float angle = boxcollider.transform.eulerAngles.z;

                colliders = Physics2D.OverlapBoxAll(center, size, angle);

            }

            else if (harmCollider is CircleCollider2D)
           {

                CircleCollider2D circlecollider = harmCollider as CircleCollider2D;

                colliders = Physics2D.OverlapCircleAll((Vector2)circlecollider.transform.position + circlecollider.offset, circlecollider.radius);
           }

            else
            {
                // Any other collider shape falls back to a circle whose radius is half the width
                // of its bounds.
                colliders = Physics2D.OverlapCircleAll(harmCollider.transform.position, harmCollider.bounds.extents.x);
            }

            foreach (Collider2D collider in colliders)
            {

                if (collider.GetComponent<Unit>())
                {
                    Unit unit = collider.GetComponent<Unit>();
                    bool isEnemy = unit.faction != faction;

                    // Healing runs before the enemy check, so an Army blast from this shooter
                    // heals living units of its own faction.
                    if (unit != null && parentUnitNameKey == "UnitName_31" && faction == Faction.Army)
                    {
                        //医生的范围治疗部分
                        if (unit.faction == Faction.Army && unit.currentHP > 0)
                        {
                            Relic_Grenadier(unit);
                        }
                    }

                    if (isEnemy)
                    {
                        // groundOnly spares only flying units.
                        if (!(unit.fly && groundOnly))
                        {
                            // The multipliers below raise damage for this unit only; it is restored
                            // after the hit.
                            float blastDamage = damage;
                            if (parentUnit != null)
                            {
                                if (parentUnit.GetComponent<Catapult>())
                                {
                                    Relic_Catapult(unit);
                                }

                                if (parentUnit.GetComponent<Wizard>()) //魔女：  1 减速 2 不能战斗
                                {
                                    Relic_Wizard(unit);
                                }

                                if (parentUnit.GetComponent<Helicopter>())
                                {
                                    Relic_Helicopter(unit);
                                }
                            }
                            if (parentUnitNameKey == "UnitName_31")  //医生：  1 对建筑 2 敌方伤害x2
                            {
                                Relic_Grenadier_toBuilding(unit);
                            }




                            // Applied after the relic bonuses. Example: damage 25 with a bonus of
                            // 0.5 against a building becomes 37.5.
                            if (buildingDamageBonus > 0 && collider.GetComponent<Building>() != null)
                            {
                                damage += damage * buildingDamageBonus;
                            }


                            if (antiArmour)
                            {
                                unit.TakeDamage(damage);

                            }
                            else
                            {
                                // Example: damage 25 against armour 5 deals 20, and against armour
                                // 30 deals 1.
                                float realharm = damage - unit.armour;
                                if (realharm > 1)
                                {
                                    unit.TakeDamage(realharm);
                                }
                                else
                                {
                                    unit.TakeDamage(1f);
                                }
                            }
                            // Restores the base damage so bonuses for one unit don't carry over to
                            // the next.
                            damage = blastDamage;

                            if (unit.currentHP <= 0f)
                            {
                                Relic_Gunner();
                            }

                        }
                    }
                }
            }

            hasCausedDamage = true;
        }

        if (timer >= createAreaTime && !hasCreatedArea)
        {
            // An area is spawned only if createAreaTime is reached no later than lifeTime, since
            // the destroy check comes after this block.
            if (area != null)
            {
                if (parentUnit != null && parentUnit.GetComponent<Dragon>())
                {
                    // Must run before Instantiate, because it sets the scaleAdjustToArea used just
                    // below.
                    Relic_Dragon();
                }

                DamageArea instance = Instantiate(area, transform.position, Quaternion.identity);
                instance.gameObject.transform.localScale *= scaleAdjustToArea;
                instance.faction = faction;

                if (parentUnit != null)
                    instance.parentUnit = parentUnit;
            }

            hasCreatedArea = true;
        }

        if (timer >= lifeTime)
        {
            Destroy(gameObject);
        }
    }

    public void Relic_Catapult(Unit targetUnit)
    {
        if (faction == Faction.Army)
        {
            if (targetUnit.GetComponent<Building>())
            {
                int times = 0;
                if (RelicManager.instance.CheckRelicActive(24))
                {
                    times++;
                }
                if (MasteryManager.instance.CheckRelicActive(24))
                {
                    times++;
                }

                // Against buildings, each active source adds four times the current damage: 25
                // becomes 125 with one source and 225 with both.
                damage += 4 * times * damage;
            }
        }


    }

    public void Relic_Wizard(Unit targetUnit)
    {
        if (faction == Faction.Army && !targetUnit.isBuilding)
        {

            if (targetUnit.navMeshAgent != null)
            {
                if (RelicManager.instance.CheckRelicActive(59))
                {
                    // Stops targets that have a nav mesh agent; a second active source repeats the
                    // same call.
                    targetUnit.SetSpeed(0);
                }
                if (MasteryManager.instance.CheckRelicActive(59))
                {
                    targetUnit.SetSpeed(0);
                }

            }
        }
    }

    public void Relic_Helicopter(Unit targetUnit)
    {
        if (faction == Faction.Army)
        {
            if (!targetUnit.fly)
            {
                int times = 0;
                if (RelicManager.instance.CheckRelicActive(105))
                {
                    times++;
                }
                if (MasteryManager.instance.CheckRelicActive(105))
                {
                    times++;
                }

                // Against ground units, damage doubles with one source and triples with both.
                damage += times * damage;
            }
        }
    }


    public void Relic_Dragon()
    {
        if (faction == Faction.Army)
        {
            float areaScale = scaleAdjustToArea;
            int times = 0;
            if (RelicManager.instance.CheckRelicActive(61))
            {
                times++;
            }
            if (MasteryManager.instance.CheckRelicActive(61))
            {
                times++;
            }

            // Sets the area scale to 1.58 for one source and 2 for both, replacing any earlier
            // value; with no source it stays as it was.
            if (times == 1)
            {
                areaScale = 1.58f;
            }
            if (times == 2)
            {
                areaScale = 2;
            }

            scaleAdjustToArea = areaScale;
        }
    }



    //医生的范围治疗部分
    public void Relic_Grenadier(Unit targetUnit)
    {
        int times = 0;
        if (RelicManager.instance.CheckRelicActive(95))
        {
            times++;
        }
        if (MasteryManager.instance.CheckRelicActive(95))
        {
            times++;
        }

        if (times != 0 && targetUnit != null)
        {
            // Heals by the blast damage times the number of active sources, before any buff.
            targetUnit.RecoverHP(damage * times, isaffectedByRelic: true, showHPVFX: true);
        }


    }


    //医生 对建筑
    public void Relic_Grenadier_toBuilding(Unit targetUnit)
    {
        if (faction == Faction.Army)
        {
            if (targetUnit.GetComponent<Building>())
            {
                int times = 0;
                if (RelicManager.instance.CheckRelicActive(97))
                {
                    times++;
                }
                if (MasteryManager.instance.CheckRelicActive(97))
                {
                    times++;
                }

                // Against buildings, 25 becomes 275 with one source and 525 with both.
                damage += 10 * times * damage;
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
                if (_93active || _93activeMastery)
                {
                    // Heals the shooter by its full maxHP on a kill; unlike the straight arrow's
                    // version, maxHP is not raised first.
                    parentUnit.RecoverHP(parentUnit.maxHP, true, true);
                }
            }
        }
    }
}

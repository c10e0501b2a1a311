/*
 * Moves a projectile along the positive x axis at arrowSpeed per second, ignoring targetPosition.
 * Hits resolve like the straight arrow: it skips its shooter, damages other factions (or friends
 * when harmFriend is set), reduces damage by armour to no less than 1, and steals life. When blast
 * is set and a prefab is assigned, a hit spawns a Bullet_Blast carrying this arrow's settings
 * instead of dealing direct damage.
 */
using UnityEngine;

public class ArrowStraight_commander_25 : Bullet
{
    public bool blast;
    public Bullet_Blast blastPrefab;

    protected override void BulletSpecialStart()
    {

    }

    protected override void BulletSpecialUpdate()
    {
        Vector3 newPosition = transform.position;
        // This runs from the base FixedUpdate, where Time.deltaTime equals the fixed step.
        newPosition.x += arrowSpeed * Time.deltaTime;
        transform.position = newPosition;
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

                if (blast && blastPrefab != null)
                {
                    // Blast destroys this arrow itself, so the pierce handling below is skipped.
                    Blast();
                    return;
                }

                if (antiArmour)
                {
                    enemyUnit.TakeDamage(damage, true, true);
                    stealHPforParentUnit(damage);
                }
                else
                {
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

    private void Blast()
    {
        Bullet_Blast obj = Instantiate(blastPrefab, transform.position, Quaternion.identity);
        obj.faction = this.faction;
        obj.antiArmour = this.antiArmour;
        obj.damage = this.atk;
        obj.buildingDamageBonus = buildingDamageBonus;
        // Multiplies the blast prefab's own scale, so a scaleAdjustToBlast of 1 leaves it
        // unchanged.
        obj.gameObject.transform.localScale *= scaleAdjustToBlast;
        Destroy(gameObject);
    }
}

/*
 * Wizard unit that uses the archer AI and fires a Bullet at its target, copying its faction,
 * attack, armour piercing and itself onto the bullet. For Army wizards, relic 23 from the relic
 * and mastery managers sets the bullet's blast scale.
 */
using UnityEngine;

public class Wizard : Unit
{
    public GameObject bulletPrefab;

    protected override void UnitSpecialUpdate() {
        ArcherAI();
    }

    void FireBullet() {
        // Fires only at a target that carries a Unit component.
        if (target != null)
        {
            if (target.GetComponent<Unit>() != null)
            {
                Bullet bullet = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity).GetComponent<Bullet>();
                bullet.faction = this.faction;
                bullet.atk = currentAtk;
                bullet.antiArmour = this.antiArmour;
                bullet.parentUnit = this;

                if (this.faction == Faction.Army) 
                {
                    float adjustScale = bullet.scaleAdjustToBlast;
                    int relicNum = 0;
                    if (relicManager.CheckRelicActive(23))
                    {
                        relicNum++;
                    }
                    if (masteryManager.CheckRelicActive(23))
                    {
                        relicNum++;
                    }
                    // One source gives a scale of 1.58 (2 × 0.79) and two give 2; with none, the
                    // prefab's own scaleAdjustToBlast is kept.
                    if (relicNum == 1)
                    {
                        adjustScale = 2f * 0.79f;
                    }
                    if (relicNum == 2)
                    {
                        adjustScale = 2f;
                    }
                    bullet.scaleAdjustToBlast = adjustScale;
                }

                bullet.SetTargetPosition(target.position);
            }
        }
    }
}

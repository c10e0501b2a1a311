/*
 * Melee commander unit whose damage step spawns a Bullet_Blast carrying its faction, current
 * attack, ground-only flag and armour flag, instead of hitting the target directly.
 */
using UnityEngine;

public class Commander_4_SkeletalChampion : Unit
{
    protected override void UnitSpecialStart()
    {
    }

    public Bullet_Blast blastPrefab;
    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
    }
    /// <summary>
    /// The blast is centred on the target when one exists, and on this unit otherwise; both
    /// branches return false.
    /// </summary>
    protected override bool UnitSpecialDealDamage()
    {
        if (target != null)
        {
            Bullet_Blast blast = Instantiate(blastPrefab, target.transform.position, Quaternion.identity);
            blast.faction = faction;
            blast.damage = currentAtk;
            blast.groundOnly = groundOnly;
            blast.antiArmour = antiArmour;
            return false;
        }
        else
        {
            Bullet_Blast blast = Instantiate(blastPrefab, transform.position, Quaternion.identity);
            blast.faction = faction;
            blast.damage = currentAtk;
            blast.groundOnly = groundOnly;
            blast.antiArmour = antiArmour;
            return false;
        }
    }
}

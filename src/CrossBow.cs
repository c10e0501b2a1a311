/*
 * Ranged unit whose Army copies are tuned at start by relics 55 and 56, and whose arrows can
 * pierce under relic 16. Each relic is counted once per source, the relic manager and the mastery
 * manager, and one or two sources give different results.
 */
using UnityEngine;

public class CrossBow : Unit
{
    protected override void UnitSpecialStart()
    {
        // Crossbows of other factions keep their prefab values.
        if (faction == Faction.Army)
        {
            int relicCount = 0;
            if (RelicManager.instance.CheckRelicActive(55))
            {
                antiArmour = false;
                relicCount++;
            }
            if (MasteryManager.instance.CheckRelicActive(55))
            {
                antiArmour = false;
                relicCount++;
            }

            // Relic 55 also turns off armour piercing; one source divides the cooldown by 3 and
            // two divide it by 5, so 1.5 s becomes 0.5 s or 0.3 s.
            if (relicCount == 1)
            {
                attackCooldown /= 3;
            }
            if (relicCount == 2)
            {
                attackCooldown /= 5;
            }

            // Each relic 56 source adds 1.5 times basic attack, so 10 attack becomes 25 or 40, and
            // the range shrinks to 2.5 or 1.3.
            float addAtk = basicAtk * 1.5f;
            int r56C = 0;
            if (RelicManager.instance.CheckRelicActive(56))
            {
                r56C++;
                currentAtk += addAtk;
            }
            if (MasteryManager.instance.CheckRelicActive(56))
            {
                r56C++;
                currentAtk += addAtk;
            }

            if(r56C == 1){
                SetAttackRange(2.5f);
            }
            if(r56C == 2){
                SetAttackRange(1.3f);
            }
        }
    }

    public GameObject bulletPrefab;
    protected override void UnitSpecialUpdate()
    {
        ArcherAI();
    }

    private void FireBullet()
    {
        if (target != null && target.GetComponent<Unit>() != null)
        {
            GameObject arrowObj = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity);
            Bullet arrow = arrowObj.GetComponent<Bullet>();
            arrow.faction = faction;
            arrow.atk = currentAtk;
            arrow.antiArmour = antiArmour;

            // Relic 16 from either source sets the pierce count to 2; both sources together still
            // give 2, because the value is assigned rather than added.
            if (faction == Faction.Army)
            {
                int r = 0;
                if (RelicManager.instance.CheckRelicActive(16))
                {
                    arrow.pierceCount = 2;
                }
                if (MasteryManager.instance.CheckRelicActive(16))
                {
                    arrow.pierceCount = 2;
                }
                arrow.pierceCount += r;
            }

            arrow.SetTargetPosition(target.position);
        }
    }
}

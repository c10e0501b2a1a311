/*
 * Ranged unit that runs the base ArcherAI each frame and fires Arrow projectiles from firePoint.
 * FireBullet shoots one arrow at a live Unit target. For army archers it adds two more arrows for
 * each active relic 53 source, each aimed at a short-lived empty GameObject offset 0.6 from the
 * target. FireSingleBullet copies faction, current attack, owner and anti-armour onto each arrow
 * before launching it.
 */
using UnityEngine;

public class Archer : Unit
{
    public GameObject bulletPrefab; // 子弹预制体
    protected override void UnitSpecialStart()
    {
    }

    protected override void UnitSpecialUpdate()
    {
        ArcherAI();
    }

    void FireBullet()
    {
        if (target != null && target.GetComponent<Unit>() != null)
        {

            FireSingleBullet(target);

            // The RelicManager source adds arrows above and below the target (y ± 0.6). Each
            // temporary target object is destroyed 0.1 s after it is created.
            if (RelicManager.instance.CheckRelicActive(53) && faction == Faction.Army)
            {
                GameObject tempTarget = new GameObject("TempTarget_Right");
                tempTarget.transform.position = new Vector2(target.position.x, target.position.y + 0.6f);
                FireSingleBullet(tempTarget.transform);
                Destroy(tempTarget, 0.1f);

                GameObject tempTarget2 = new GameObject("TempTarget_Left");
                tempTarget2.transform.position = new Vector2(target.position.x, target.position.y - 0.6f);
                FireSingleBullet(tempTarget2.transform);
                Destroy(tempTarget2, 0.1f);
            }

            // The MasteryManager source adds arrows to the right and left (x ± 0.6). With both
            // sources active, an army archer fires five arrows per shot: centre, above, below,
            // right and left.
            if (MasteryManager.instance.CheckRelicActive(53) && faction == Faction.Army)
            {
                GameObject tempTarget = new GameObject("TempTarget_Right");
                tempTarget.transform.position = new Vector2(target.position.x + 0.6f, target.position.y);
                FireSingleBullet(tempTarget.transform);
                Destroy(tempTarget, 0.1f);

                GameObject tempTarget2 = new GameObject("TempTarget_Left");
                tempTarget2.transform.position = new Vector2(target.position.x - 0.6f, target.position.y);
                FireSingleBullet(tempTarget2.transform);
                Destroy(tempTarget2, 0.1f);
            }
        }
    }

    private void FireSingleBullet(Transform targetTransform)
    {
        // The arrow spawns at firePoint.position, but Fire is given the archer's own
        // transform.position as its start.
        Arrow arrow = Instantiate(bulletPrefab, firePoint.position, Quaternion.identity).GetComponent<Arrow>();
        arrow.faction = faction;
        arrow.atk = currentAtk;
        arrow.parentUnit = this;
        arrow.antiArmour = antiArmour;
        arrow.Fire(transform.position, targetTransform);
    }
}

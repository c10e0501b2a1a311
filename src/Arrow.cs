/*
 * Flies a projectile along a quadratic Bezier arc from a launch point to the target's position,
 * then damages the first unit of another faction it touches. Fire builds the curve and time scale,
 * and must run before the base FixedUpdate starts calling BulletSpecialUpdate. BulletSpecialUpdate
 * advances the arrow along the arc and turns the sprite along its motion. On a hit, relic checks
 * can raise this arrow's atk against flying targets before armour is applied, and a kill can raise
 * the shooter's attack.
 */
using UnityEngine;

public class Arrow : Bullet
{
    [HideInInspector]
    public float bHeightRato = 0.66f;
    private Vector2 start;
    private Vector2 control;
    private Vector2 end;
    private float speed;

    private Vector3 lastPosition;
    private float sqrMinMoveThreshold = 0.001f;
    private float updateInterval = 0.02f;
    private float nextUpdateTime;
    private float startTime;

    protected override void BulletSpecialUpdate()
    {
        // Recomputes only once every updateInterval (0.02 s), so any physics steps inside that
        // window keep the last target position.
        if (Time.time < nextUpdateTime)
        {
            return;
        }
        nextUpdateTime = Time.time + updateInterval;

        // Progress along the curve runs from 0 to 1, and speed is the fraction of the arc covered
        // per second; Fire shows how it is derived.
        float interpolationRatio = Mathf.Clamp01((Time.time - startTime) * speed);

        Vector2 start_control = Vector2.Lerp(start, control, interpolationRatio);
        Vector2 control_end = Vector2.Lerp(control, end, interpolationRatio);
        Vector2 resultPos = Vector2.Lerp(start_control, control_end, interpolationRatio);
        rb.MovePosition(resultPos);

        //转向：长期更新的情况下只能在update里弄了
        Vector3 moveDelta = transform.position - lastPosition;
        // Turning is skipped for moves under about 0.03 units (the square root of the threshold),
        // so near-stationary steps don't snap the rotation to a noisy angle.
        if (moveDelta.sqrMagnitude > sqrMinMoveThreshold)
        {
            float angle = Mathf.Atan2(moveDelta.y, moveDelta.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }

        lastPosition = transform.position;

        //弹道结束后 修正弹孔
        if (interpolationRatio >= 1f)
        {
            // Once the arc is finished, the arrow stays where it landed until the base lifetime
            // destroys it, but it can no longer hit anything.
            GetComponent<Collider2D>().enabled = false;
        }
    }

    public void Fire(Vector2 startPos, Transform target)
    {
        start = startPos;
        end = target.position;
        // The control point sits above the point 60% of the way to the target, raised by the
        // launch-to-target distance times bHeightRato. Example: start (0,0), end (10,0) and ratio
        // 0.66 give control (6, 6.6).
        Vector2 midPos = Vector2.Lerp(start, end, 0.6f);
        control = midPos + (end - start).magnitude * bHeightRato * Vector2.up;
        // Divides by the length of the control polygon as an estimate of arc length. In the
        // example above the legs are about 8.92 and 7.72, so an arrowSpeed of 8 gives a speed of
        // about 0.48 and a flight of about 2.1 seconds.
        speed = arrowSpeed / ((control - start).magnitude + (end - control).magnitude);
        startTime = Time.time;
        lastPosition = transform.position;
        nextUpdateTime = Time.time;

        enabled = true; // 激活飞行状态
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.layer != unitLayer)
        {
            return;
        }

        Unit enemyUnit = other.GetComponent<Unit>();
        if (enemyUnit == null || enemyUnit.faction == faction)
        {
            return;
        }


        // Runs before the damage is computed, so any raised atk counts for this hit.
        if (parentUnit != null && parentUnit.GetComponent<Archer>())
        {
            Relic_Archer(enemyUnit);
        }
        // Armour can lower the damage to no less than 1, unless the arrow ignores armour.
        float attackDamage = antiArmour ? atk : Mathf.Max(1f, atk - enemyUnit.armour);
        enemyUnit.TakeDamage(attackDamage, true, true);

        if (enemyUnit.currentHP <= 0f)
        {
            Relic_52();
        }

        Destroy(gameObject);
    }



    public void Relic_52()
    {
        if (faction != Faction.Army)
        {
            return;
        }

        //曲射决斗： 远程士兵射击生物成功时，远程士兵攻击力+2。
        if (parentUnit != null)
        {
            if (parentUnit.GetComponent<Archer>())
            {
                bool _52active = RelicManager.instance.CheckRelicActive(52);
                bool _52activeMastery = MasteryManager.instance.CheckRelicActive(52);

                if (_52active)
                {
                    parentUnit.currentAtk += parentUnit.basicAtk;
                }

                if (_52activeMastery)
                {
                    parentUnit.currentAtk += parentUnit.basicAtk;
                }
            }
        }
    }
    public void Relic_Archer(Unit targetUnit)
    {
        if (faction != Faction.Army)
        {
            return;
        }

        if (!targetUnit.fly)
        {
            return;
        }


        // Each active source adds four times the current atk, so atk 10 becomes 50 with one source
        // and 90 with both.
        float damageIncrease = 0; 
        bool _19active = RelicManager.instance.CheckRelicActive(19);
        bool _19activeMastery = MasteryManager.instance.CheckRelicActive(19);
        if (_19active)
        {
            damageIncrease += atk * 4;
        }
        if (_19activeMastery)
        {
            damageIncrease += atk * 4;
        }
  

        atk += damageIncrease;
    }
}

/*
 * Lobs a stone along the same Bezier arc as the arrow, and it always ends in a blast: either when
 * it touches an enemy unit after it starts dropping, or when the arc reaches its end. Fire sets up
 * the curve and must be called after Awake has cached the collider.
 */
using UnityEngine;

public class Stone_Fly : Bullet
{
    public Bullet_Blast blastPrefab;
    private Vector2 start;
    private Vector2 control;
    private Vector2 end;
    public float bHeightRato = 0.66f;
    private float speed;

    private Vector3 lastPosition;
    private float sqrMinMoveThreshold = 0.001f;
    private float updateInterval = 0.02f;
    private float nextUpdateTime;
    private float startTime;
    private bool dropping;

    protected override void BulletSpecialUpdate()
    {
        if (Time.time < nextUpdateTime)
        {
            return;
        }
        nextUpdateTime = Time.time + updateInterval;

        float interpolationRatio = Mathf.Clamp01((Time.time - startTime) * speed);

        Vector2 start_control = Vector2.Lerp(start, control, interpolationRatio);
        Vector2 control_end = Vector2.Lerp(control, end, interpolationRatio);
        Vector2 resultPos = Vector2.Lerp(start_control, control_end, interpolationRatio);
        rb.MovePosition(resultPos);

        Vector3 moveDelta = transform.position - lastPosition;
        if (moveDelta.sqrMagnitude > sqrMinMoveThreshold)
        {
            float angle = Mathf.Atan2(moveDelta.y, moveDelta.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }

        lastPosition = transform.position;

        // The collider stays off until 30% of the arc, so the stone cannot hit units near the
        // launcher while it is still rising.
        if (interpolationRatio >= 0.3f && !dropping)
        {
            dropping = true;
            collider.enabled = true;
        }
        if (interpolationRatio >= 1f)
        {
            // Reaching the end of the arc blasts even if no unit was hit.
            CreateBlastEffect();
            Destroy(gameObject);
        }
    }

    public void Fire(Vector2 startPos, Transform target)
    {
        start = startPos;
        end = target.position;
        Vector2 midPos = Vector2.Lerp(start, end, 0.6f);
        control = midPos + (end - start).magnitude * bHeightRato * Vector2.up;
        speed = arrowSpeed / ((control - start).magnitude + (end - control).magnitude);
        startTime = Time.time;
        lastPosition = transform.position;
        nextUpdateTime = Time.time;
        // BulletSpecialUpdate turns this back on once dropping begins.
        collider.enabled = false;
        dropping = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        if (!dropping)
        {
            return;
        }

        if (other.gameObject.layer != unitLayer)
        {
            return;
        }

        Unit enemyUnit = other.GetComponent<Unit>();
        // Units of the same faction are ignored and the stone keeps flying.
        if (enemyUnit != null && enemyUnit.faction != faction)
        {
            CreateBlastEffect();
            Destroy(gameObject);
        }
    }

    private void CreateBlastEffect()
    {
        Bullet_Blast obj = Instantiate(blastPrefab, transform.position, Quaternion.identity);
        obj.faction = this.faction;
        obj.damage = this.atk;
        obj.parentUnit = this.parentUnit;
        obj.antiArmour = this.antiArmour;
        obj.gameObject.transform.localScale *= scaleAdjustToBlast;
    }
}

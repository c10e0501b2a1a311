/*
 * Base for projectiles: caches its Rigidbody2D and Collider2D, counts lifetime in FixedUpdate, and
 * hands start and per-step behaviour to the BulletSpecialStart and BulletSpecialUpdate overrides.
 * Spawners fill the public fields (faction, atk, parentUnit and so on) before Start runs.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [HideInInspector]
    public Vector3 targetPosition;


    public float arrowSpeed;

    [HideInInspector]
    public Rigidbody2D rb;
    [HideInInspector]
    public Collider2D collider;

    public float lifeTime;
    [HideInInspector]
    public float lifeTimer;

    [HideInInspector]
    public bool antiArmour;
    [HideInInspector]
    public bool stealHP;
    [HideInInspector]
    public bool harmFriend;

    [HideInInspector]
    public int pierceCount;

    [HideInInspector]
    public Unit parentUnit;
    [HideInInspector]
    public string parentUnitNameKey;

    [HideInInspector]
    public Faction faction;

    [HideInInspector]
    public int unitLayer;
    [HideInInspector]
    public float gravity = -9.8f;

    public float scaleAdjustToBlast = 1;

    [HideInInspector]
    public float atk = 10;

    [HideInInspector]
    public float buildingDamageBonus = 0;


    public bool destroyOnCollider = true;

    private void Awake()
    {
        unitLayer = LayerMask.NameToLayer("Unit");
 
        rb = GetComponent<Rigidbody2D>();
        collider = GetComponent<Collider2D>();
    }

    private void Start()
    {
        BulletSpecialStart();
    }


    private void FixedUpdate()
    {
        lifeTimer += Time.deltaTime;

        // Destroy takes effect after this step, so the subclass update below still runs once on
        // the final step.
        if (lifeTimer >= lifeTime)
        {
            Destroy(gameObject);
        }

        BulletSpecialUpdate();
    }

    protected virtual void BulletSpecialStart() { }

    protected virtual void BulletSpecialUpdate() { }

    public void SetTargetPosition(Vector3 target)
    {
        targetPosition = target;

    }


    //抛物线 A是起始点 B是控制点 C是终点 T是[0,1] 范围
    public Vector2 Bezier(float t, Vector2 a, Vector2 b, Vector2 c)
    {
        // Quadratic Bezier by repeated lerp: t 0 gives a, t 1 gives c, and b pulls the curve
        // toward itself without the curve reaching it.
        Vector2 aToB = Vector2.Lerp(a, b, t);
        Vector2 bToC = Vector2.Lerp(b, c, t);

        return Vector2.Lerp(aToB, bToC, t);
    }

    public void stealHPforParentUnit(float num)
    {
        // Heals the shooter only when life steal is on and the shooter still exists.
        if (stealHP && parentUnit != null)
        {
            parentUnit.RecoverHP(num, isaffectedByRelic: true, showHPVFX: true);
        }
    }
}

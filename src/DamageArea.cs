/*
 * Lingering hazard: every damageCD seconds it queries a box covering harmCollider's bounds and
 * damages each unit of another faction inside. It skips flying units when groundOnly is set, and
 * it destroys itself once lifeTime expires.
 */
using UnityEngine;

public class DamageArea : MonoBehaviour
{
    public float prepareTime = 0.1f;
    public float lifeTime = 5;
    public float damageCD = 0.3f;
    public float damage = 3;

    public float scaleAdjust = 1;

    [HideInInspector]
    public Faction faction;
    public Collider2D harmCollider;
    private float damageTimer;

    private float lifeTimer;

    public Unit parentUnit;

    public bool groundOnly;

    private void Start()
    {
        damageTimer = 0;
        lifeTimer = 0;
    }
    private void Update()
    {
        damageTimer += Time.deltaTime;
        lifeTimer += Time.deltaTime;

        if (damageTimer >= damageCD)
        {
            // bounds is the world-space axis-aligned box, which is then rotated by the transform's
            // z angle.
            Collider2D[] colliders =  Physics2D.OverlapBoxAll(harmCollider.bounds.center, harmCollider.bounds.size, harmCollider.transform.eulerAngles.z);

            foreach(Collider2D collider in colliders)
            {
                {
                    if (collider.GetComponent<Unit>())  //仅物理碰撞：用mask调整
                    {
                        Unit unit = collider.GetComponent<Unit>();

                        if (unit.faction != faction) //收伤对象：不同方
                        {
                            if (!groundOnly)
                            {
                                // Subtracts no armour here and passes false as the second
                                // argument.
                                unit.TakeDamage(damage, false);
                            }
                            else
                            {
                                if (!unit.fly)
                                {
                                    unit.TakeDamage(damage, false);
                                }
                            }
          
                        }
                    }
                }


            }

            // Resetting to 0 drops any overshoot, so ticks come slightly slower than damageCD when
            // frame times don't divide it evenly.
            damageTimer = 0;

        }

       if (lifeTimer >= lifeTime)
        {
            Destroy(gameObject);
        }
    }


}

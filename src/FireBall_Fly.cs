/*
 * Flies straight toward targetPosition like the straight arrow. On touching the first unit of
 * another faction, it spawns its blast prefab at its own position, passing on faction, antiArmour,
 * atk as damage, the shooter and the scale, then destroys itself. Friendly units are passed
 * through.
 */
using UnityEngine;

public class FireBall_Fly : Bullet
{
    public Bullet_Blast blastPrefab;
    protected override void BulletSpecialStart()
    {

        Vector3 direction = (targetPosition - transform.position).normalized;
        GetComponent<Rigidbody2D>().velocity = direction * arrowSpeed;

    }
    protected override void BulletSpecialUpdate()
    {
        Vector3 direction = (Vector3)(Vector2)(transform.position + (Vector3)GetComponent<Rigidbody2D>().velocity * Time.fixedDeltaTime) - transform.position;

        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.layer != unitLayer)
        {
            return;
        }

        Unit enemyUnit = other.GetComponent<Unit>();
        if (enemyUnit != null && enemyUnit.faction != faction)
        {
            Bullet_Blast blast = Instantiate(blastPrefab, transform.position, Quaternion.identity);
            if (parentUnit == null)
            {
                // The blast still spawns; only the shooter-based relic effects inside it are lost.
                Debug.LogWarning("飞行物没有传入父单位！");
            }
            else
            {
                blast.parentUnit = parentUnit;
            }
            blast.faction = this.faction;
            blast.antiArmour = this.antiArmour;
            blast.damage = this.atk;
            blast.gameObject.transform.localScale *= scaleAdjustToBlast;
            Destroy(gameObject);
        }
    }
}

/*
 * Decoy commander unit with no AI of its own; it calls Die once lifeTime seconds have passed since
 * Start.
 */
using UnityEngine;

public class Commander_25_Bait : Unit
{
    public int lifeTime;
    private float lifeTimer;
    protected override void UnitSpecialStart()
    {
        lifeTimer = 0f;
    }

    protected override void UnitSpecialUpdate()
    {
        lifeTimer += Time.deltaTime;
        if(lifeTimer >= lifeTime)
        {
            Die();
        }
    }
}

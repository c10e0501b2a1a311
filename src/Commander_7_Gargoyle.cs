/*
 * Melee commander unit that uses one timer to cycle between vulnerable and invincible phases,
 * turning the effect object on and off with the flag.
 */
using UnityEngine;

public class Commander_7_Gargoyle : Unit
{
    public float invincibleCD;
    public float invincibleDuration;
    private float invincibleTimer;
    public GameObject effect;

    protected override void UnitSpecialStart()
    {
        invincibleTimer = 0;
    }

    protected override void UnitSpecialUpdate()
    {
        invincibleTimer += Time.deltaTime;

        if (invincibleTimer > invincibleCD)
        {
            isInvincible = true;
            effect.SetActive(true);
        }

        // With invincibleCD 5 and duration 2, the unit is invincible from second 5 to second 7 and
        // then the timer resets; this check runs after the first one, so the off state wins on the
        // reset frame.
        if (invincibleTimer > invincibleCD + invincibleDuration)
        {
            isInvincible = false;
            effect.SetActive(false);
            invincibleTimer = 0;
        }

        SoldierAI();
    }
}

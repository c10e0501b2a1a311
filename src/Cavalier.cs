/*
 * Melee unit with a charge. A charge begins when the unit approaches a target from between
 * minChargeDistance and maxChargeDistance. While charging it accelerates each frame toward
 * maxMoveSpeed and shows an effect object. If it reaches attack range at three times its base
 * speed or more, that strike uses attack multiplied by chargeBonus, and EndCharge restores normal
 * attack just after the windup. Army cavaliers with relic 57 replace that strike with
 * FireLanceAttack, which spawns a Bullet_Blast halfway to the target.
 */
using UnityEngine;

public class Cavalier : Unit
{
    /// <summary>
    /// Set while closing in within the charge band; cleared by any strike made in range.
    /// </summary>
    bool isCharging;
    /// <summary>
    /// Speed before charging, used to judge and end a charge. It is recorded on the first charging
    /// frame only, since basicMoveSpeedRecordDone is never cleared here.
    /// </summary>
    float basicMoveSpeed;
    bool basicMoveSpeedRecordDone;
    /// <summary>
    /// Attack without the charge multiplier, captured in Awake; every strike path resets currentAtk
    /// from it.
    /// </summary>
    float noChargeAtk;
    public float minChargeDistance;
    public float maxChargeDistance; 
    /// <summary>
    /// Multiplier applied to noChargeAtk for a full charge. Army units add 3 per active relic 17
    /// source in Start, so 2 becomes 8 with both sources.
    /// </summary>
    public float chargeBonus;
    public float maxMoveSpeed;
    public Bullet_Blast blastPrefab;
    public AudioClip blast;
    public GameObject effect;

    protected override void UnitSpecialAwake()
    {
        noChargeAtk = currentAtk;
    }

    protected override void UnitSpecialStart()
    {
        if(faction == Faction.Army)
        {
            float chargeBonusAdd = 0f;
            if (RelicManager.instance.CheckRelicActive(17))
            {
                chargeBonusAdd += 3;
            }
            if (MasteryManager.instance.CheckRelicActive(17))
            {
                chargeBonusAdd += 3;
            }
            chargeBonus += chargeBonusAdd;
        }
    }

    protected override void UnitSpecialUpdate()
    {
        if (isCharging)
        {
            if (!basicMoveSpeedRecordDone)
            {
                basicMoveSpeed = moveSpeed;
                basicMoveSpeedRecordDone = true;
            }

            // Speed grows by 1 per second. Because the check comes before the increment, speed can
            // pass maxMoveSpeed by up to one frame's step.
            if (moveSpeed <= maxMoveSpeed)
            {
                moveSpeed += 1.0f * Time.deltaTime;
                navMeshAgent.speed = moveSpeed;
            }

            if (!effect.activeSelf)
            {
                effect.SetActive(true);
            }
        }

        if (target == null)
        {

            if (Time.time - lastFindTargetTime >= findTargetCooldown)
            {
                FindTarget();
                lastFindTargetTime = Time.time;
            }
        }
        else
        {
            if (AttackTimer < attackCooldown)
            {
                return;
            }

            float distance = Vector2.Distance(transform.position, target.position);
            float targetRadius = target.GetComponent<Unit>().radius;

            if (distance <= (attackRange + targetRadius))
            {
                if (isCharging)
                {
                    // A full charge needs speed of at least three times the base, e.g. base 2
                    // needs 6, which takes about 4 s of charging. If maxMoveSpeed is below that,
                    // the charge never counts as full.
                    if(moveSpeed >= basicMoveSpeed * 3)
                    {
                        moveSpeed = basicMoveSpeed;
                        navMeshAgent.speed = moveSpeed;
                        // Example: noChargeAtk 10 with chargeBonus 8 gives 80 for this strike.
                        currentAtk = noChargeAtk * chargeBonus;
                        if (RelicManager.instance.CheckRelicActive(57) || MasteryManager.instance.CheckRelicActive(57))
                        {
                            if (faction == Faction.Army)
                            {
                                FireLanceAttack();
                            }
                            else
                            {
                                Attack();
                            }
                        }
                        else
                        {
                            Attack();
                        }

                        // EndCharge runs 0.01 s after the windup, so the boosted currentAtk is
                        // still set when FireLancBlast, invoked at attackWindupTime, reads it.
                        Invoke("EndCharge", attackWindupTime + 0.01f);

                        
                        isCharging = false;
                        effect.SetActive(false);
                    }
                    else
                    {
                        // The cavalier reached range before full speed, so the charge is dropped
                        // and a normal-strength attack follows.
                        isCharging = false;
                        moveSpeed = basicMoveSpeed;
                        navMeshAgent.speed = moveSpeed;
                        effect.SetActive(false);
                        currentAtk = noChargeAtk;
                        Attack();
                    }
                }
                else
                {
                    // Not charging: a plain attack at base strength.
                    isCharging = false;
                    currentAtk = noChargeAtk;
                    Attack();
                }

            }
            else
            {
                TryToReTarget();
                MoveTowardsTarget();

                // The charge flag is set only inside the band and is not cleared here when the
                // distance leaves the band.
                if (maxChargeDistance >= distance && distance >= minChargeDistance)
                {
                    isCharging = true;
                }
            }
        }
    }

    void FireLanceAttack()
    {
        // A missing or dead target is dropped before the timer reset, so the attack stays ready
        // for the next target.
        if(target == null || target.GetComponent<Unit>() == null || target.GetComponent<Unit>().currentHP <= 0f)
        {
            target = null;

            return;
        }

        animator.SetBool("Moving", false);
        animator.SetTrigger("Attack");
        FlipSprite();

        Invoke("FireLancBlast", attackWindupTime);
        Invoke("PlayAttackSound", attackSoundDelay);
        // Resetting AttackTimer makes UnitSpecialUpdate wait a full cooldown before the next
        // attack.
        AttackTimer = 0;
    }

    public void FireLancBlast()
    {
        AudioManager.Instance.PlaySFXWithDistance(blast, transform.position, 1f);

        if (target != null)
        {
            // The blast is centred midway between the cavalier and the target and carries the
            // charged currentAtk as its damage.
            Vector3 middlePoint = (transform.position + target.position) / 2f;
            Bullet_Blast bullet = Instantiate(blastPrefab, middlePoint, Quaternion.identity);
            bullet.faction = faction;
            bullet.damage = currentAtk;
            bullet.antiArmour = antiArmour;
            bullet.parentUnit = this;
            bullet.groundOnly = groundOnly;
        }
    }

    void EndCharge()
    {
        // Removes the charge multiplier after the charged strike.
        currentAtk = noChargeAtk;
    }

    

}

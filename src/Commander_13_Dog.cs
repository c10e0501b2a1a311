/*
 * Melee commander unit whose stats come from shared managers and grow over a match. Start adds the
 * accumulated UnitManager.dogHPBonus, scaled by HP bonuses, and takes attack, life steal and area
 * mode from CommanderManager. Each hit adds 15 HP to the dog and to that shared bonus, so dogs
 * spawned later start stronger. Its size grows with the game timer, and in area mode each hit also
 * spawns a Bullet_Blast.
 */
using DG.Tweening;
using UnityEngine;

public class Commander_13_Dog : Unit
{
    public GameObject effect;
    public bool area;
    public Bullet_Blast blastPrefab;
    public float checkTimer;
    protected override void UnitSpecialAwake()
    {
        unitManager = UnitManager.instance;
        checkTimer = 0;
    }
    protected override void UnitSpecialStart()
    {
        // Example: dogHPBonus 60 with hpBonus_Melee 0.2 and hpBonus 0.1 adds 60 × 1.3 = 78 to both
        // max and current HP.
        maxHP += unitManager.dogHPBonus * (1f + unitManager.hpBonus_Melee + unitManager.hpBonus);
        currentHP += unitManager.dogHPBonus * (1f + unitManager.hpBonus_Melee + unitManager.hpBonus);
        currentAtk = basicAtk + CommanderManager.instance.dogAdditionalAtk;
        addStealHeath = CommanderManager.instance.dogStealHealth;
        area = CommanderManager.instance.dogArea;
        Instantiate(effect, transform.position, Quaternion.identity);

        // Scale rises linearly from 0.8 at game start to 1.5 at 1800 s, e.g. 1.15 at 900 s. t is
        // clamped to 0–1, so the scale stays within that range.
        float t = Mathf.Clamp01(GameManager.Instance.gameTimer / 1800f);

        float untilScale = Mathf.Lerp(0.8f, 1.5f, t);
        if (untilScale > 1.5f)
        {
            untilScale = 1.5f;
        }
        gameObject.transform.localScale = new Vector3(untilScale, untilScale, 0f);
    }

    protected override void UnitSpecialUpdate()
    {
        SoldierAI();
        checkTimer += Time.deltaTime;
        // Refreshes the scale every 30 s so the size keeps following the game timer.
        if(checkTimer > 30)
        {
            float t = Mathf.Clamp01(GameManager.Instance.gameTimer / 1800f);

            float untilScale = Mathf.Lerp(0.8f, 1.5f, t);
            if (untilScale > 1.5f)
            {
                untilScale = 1.5f;
            }
            gameObject.transform.localScale = new Vector3(untilScale, untilScale, 0f);

            checkTimer = 0;
        }
    }
    protected override void UnitSpecialAttackEffect()
    {
        maxHP += 15;
        currentHP += 15;
        // Writing to the shared bonus makes each hit count toward dogs spawned later as well.
        unitManager.dogHPBonus += 15;

        if (area)
        {
            // The blast lands on the target, or on the dog itself when there is no target.
            if (target != null)
            {
                Bullet_Blast bullet = Instantiate(blastPrefab, target.transform.position, Quaternion.identity);
                bullet.faction = faction;
                bullet.damage = currentAtk;
                bullet.groundOnly = groundOnly;
                bullet.antiArmour = antiArmour;
            }
            else
            {
                Bullet_Blast bullet = Instantiate(blastPrefab, transform.position, Quaternion.identity);
                bullet.faction = faction;
                bullet.damage = currentAtk;
                bullet.groundOnly = groundOnly;
                bullet.antiArmour = antiArmour;
            }
        }
    }

    protected override bool UnitSpecialDie()
    {
        // Reports the death to CommanderManager before returning true.
        CommanderManager.instance.DogDie();
        return true;
    }
}

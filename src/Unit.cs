/*
 * Drives one combatant on a 2D NavMesh battlefield: it sets up its stats and components, finds and
 * chases enemies, swings or fires on a timer, and takes damage, heals and dies. Awake caches child
 * objects, manager singletons and base stats. SetAttributeBonus, when a summoner calls it, runs
 * right after Awake inside Instantiate, and Start then layers stage, whim, commander and relic
 * modifiers on top. SoldierAI and ArcherAI form the per-tick decision loop: FindTarget when idle,
 * then Attack or FireBullet when in range, otherwise TryToReTarget plus MoveTowardsTarget.
 * Subclasses hook in through the UnitSpecial virtuals, and the whole flow relies on the timers
 * that Update advances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Unit : MonoBehaviour
{

    /// <summary>
    /// Added to attackRange in every in-range test, so a larger radius lets attackers reach this
    /// unit from farther away.
    /// </summary>
    public float radius;
    public float armour;
    [HideInInspector] public float basicArmour;
    /// <summary>
    /// When true, CalculateDamageByTargetArmour passes this unit's attack through unchanged and
    /// ignores the target's armour.
    /// </summary>
    public bool antiArmour;
    /// <summary>
    /// Either this flag or addStealHeath makes DealDamage heal this unit by the damage it just
    /// dealt.
    /// </summary>
    public bool stealHealth;
    public bool addStealHeath;

    public bool fly;
    /// <summary>
    /// Checked by FlyGroundAvailable: a ground-only unit never picks a target whose fly flag is
    /// set.
    /// </summary>
    public bool groundOnly;

    /// <summary>
    /// Target filters in all three search methods: buildingOnly keeps only targets that have a
    /// Building component, and unitOnly keeps only those that do not.
    /// </summary>
    [HideInInspector] public bool buildingOnly;
    [HideInInspector] public bool unitOnly;

    public string unitName = "Name";
    public string nameKey;
    public string specialDescKey;
    public int race = 1; //0 is a unit, 1 is a warrior, 2 is a skeleton
    public float attackRange = 5f;
    public float searchRadius = 50f;
    public float basicAtk = 10f;
    /// <summary>
    /// The live attack value. Awake seeds it from basicAtk, and Start and SetAttributeBonus add
    /// bonuses that are computed from basicAtk, not from this value.
    /// </summary>
    [HideInInspector] public float currentAtk = 10f;
    public float attackCooldown = 1f;
    public float moveSpeed = 1f;
    public float maxHP = 100f;
    /// <summary>
    /// The base that every HP bonus in Start and SetAttributeBonus multiplies, so bonuses do not
    /// compound on one another.
    /// </summary>
    [HideInInspector] public float basicHP = 1f;
    public float attackWindupTime = 0.5f;
    public float attackSoundDelay = 0.5f;
    public bool melee = true;
    public AudioClip attackSound;
    public float attackSoundVolume = 1f;

    /// <summary>
    /// Minimum distance for a target: candidates at or closer than this are skipped by every
    /// search.
    /// </summary>
    [HideInInspector] public float attackBlind;
    /// <summary>
    /// Counts up in Update and is reset to 0 by each attack. Both AI loops act on a target only
    /// once it reaches attackCooldown.
    /// </summary>
    [HideInInspector] public float AttackTimer;
    public float currentHP;

    [HideInInspector] public Faction faction;
    [HideInInspector] public bool isBuilding;
    [HideInInspector] public bool isInvincible;

    [HideInInspector] private Vector3 previousPosition;
    [HideInInspector] public float flipSpriteCooldown = 2f;
    [HideInInspector] public float flipTimer;

    [HideInInspector] public float findTargetCooldown = 1f;
    [HideInInspector] public float lastFindTargetTime;
    [HideInInspector] public float detectionInterval = 1f;
    [HideInInspector] public float detectionTimer;

    [HideInInspector] public Animator animator;
    [HideInInspector] public GameObject redCircle;
    [HideInInspector] public GameObject blueCircle;

    [HideInInspector] public SpriteRenderer sprite;
    [HideInInspector] public UnityEngine.UI.Slider healthSlider;
    [HideInInspector] public UnityEngine.UI.Image healthSliderColor;
    [HideInInspector] public Transform firePoint;

    /// <summary>
    /// Stays null when there is no fire point, and FlipSprite then leaves the fire point alone.
    /// </summary>
    private Vector3? firePointDefaultPosition;

    [HideInInspector] public Transform target;
    [HideInInspector] public UnityEngine.AI.NavMeshAgent navMeshAgent;

    private Material material;
    private Coroutine flashCoroutine;
    /// <summary>
    /// Minimum gap between NavMesh SetDestination calls. UpdateSearchCountAndFindTargetCooldown
    /// rewrites it according to crowd size.
    /// </summary>
    private float findPathCooldown = 0.1f;
    [HideInInspector] public float findPathTimer;

    [HideInInspector] public UnitManager unitManager;
    [HideInInspector] public RelicManager relicManager;
    [HideInInspector] public MasteryManager masteryManager;
    [HideInInspector] public CommanderManager commanderManager;
    [HideInInspector] public AudioManager audioManager;
    [HideInInspector] public WhimManager whimManager;
    [HideInInspector] public StageManager stageManager;

    /// <summary>
    /// Sets the length of the collider buffers passed to the NonAlloc physics queries, so it caps
    /// how many colliders a single search can see.
    /// </summary>
    private int searchCount = 10;
    private float searchCountTimer = 0;
    [HideInInspector] public bool isLuggage;
    [HideInInspector] public float unitLifeTime;

    /// <summary>
    /// Each incoming non-forced hit uses up one count and is ignored completely.
    /// </summary>
    [HideInInspector] public int parryDamageCount = 0;
    [HideInInspector] public bool isHacked = false;

    /// <summary>
    /// Makes Start's modifiers apply only once, even though Start is public and can be called
    /// again.
    /// </summary>
    private bool startEffectDone = false;
    private bool commander_18_Done = false;

    /// <summary>
    /// Caches child components by fixed names. Buildings skip this block, so their sprite, circles,
    /// fire point and material stay null, which later null checks depend on.
    /// </summary>
    private void Awake()
    {

        isBuilding = GetComponent<Building>();

        if (!isBuilding)
        {
            animator = transform.Find("Sprite").GetComponent<Animator>();
            redCircle = transform.Find("Circle").gameObject.transform.Find("RedCircle").gameObject;
            blueCircle = transform.Find("Circle").gameObject.transform.Find("BlueCircle").gameObject;
            sprite = transform.Find("Sprite").GetComponent<SpriteRenderer>();
            healthSlider = transform.Find("Canvas").gameObject.transform.Find("Slider").gameObject.GetComponent<UnityEngine.UI.Slider>();
            healthSliderColor = transform.Find("Canvas").gameObject.transform.Find("Slider").gameObject.transform.Find("Fill Area").gameObject.transform.Find("Fill").gameObject.GetComponent<UnityEngine.UI.Image>();
            firePoint = transform.Find("FirePoint").gameObject.transform;

            if (firePoint != null)
            {
                firePointDefaultPosition = firePoint.localPosition;
            }

            // Reading sprite.material gives this renderer its own material instance, so
            // FlashCoroutine changes only this unit's flash value.
            material = sprite.material;
        }

        unitLifeTime = 0;
        currentHP = maxHP;

        // Units with these four name keys skip the reset and keep whatever currentAtk they already
        // hold.
        if (nameKey != "UnitName_69" && nameKey != "UnitName_70" && nameKey != "UnitName_71" && nameKey != "UnitName_72")
        {
            currentAtk = basicAtk;
        }

        healthSlider.gameObject.SetActive(false);

        navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        if (navMeshAgent != null)
        {
            // Stops the agent from rotating the transform or tilting it onto the XZ plane, which a
            // sprite-based 2D setup needs.
            navMeshAgent.updateRotation = false;
            navMeshAgent.updateUpAxis = false;
            navMeshAgent.speed = moveSpeed;
            // Keeps the agent's stop distance in step with attackRange; SetAttackRange updates
            // both together.
            navMeshAgent.stoppingDistance = attackRange;
        }

        // Starting the timer full lets the first attack happen as soon as a target is in range.
        AttackTimer = attackCooldown;

        unitManager = UnitManager.instance;
        relicManager = RelicManager.instance;
        masteryManager = MasteryManager.instance;
        commanderManager = CommanderManager.instance;
        audioManager = AudioManager.Instance;
        whimManager = WhimManager.instance;
        stageManager = StageManager.instance;

        UnitSpecialAwake();
        UpdateSearchCountAndFindTargetCooldown();

        // A random start in 0 to 2 seconds spreads out the first path requests of units spawned in
        // the same frame.
        findPathTimer = UnityEngine.Random.Range(0f, 2f);
    }

    /// <summary>
    /// Runs after any SetAttributeBonus call that a summoner makes, so every modifier here adds on
    /// top of those bonuses.
    /// </summary>
    public void Start()
    {

        if (startEffectDone)
        {
            return;
        }

        // for enemy brutal leves
        if (faction == Faction.Enemy && !isBuilding)
        {
            if (stageManager.currentChosenStage.isBrutalPlus)
            {
                // Brutal-plus stages add 3% of basicHP per brutal level, rounded up. For example,
                // basicHP 100 at level 5 adds ceil(15) = 15 HP.
                maxHP += Mathf.CeilToInt(basicHP * 0.03f * StageManager.instance.currentChosenStage.brutalLevel);
                currentHP = maxHP;
            }

            // Enemy attack gets a global bonus scaled by basicAtk and rounded to a whole number.
            // The clamp below keeps a negative bonus from pushing attack under 1.
            currentAtk += Mathf.RoundToInt(basicAtk * unitManager.atkBonus_Enemy);

            if (currentAtk < 1)
            {
                currentAtk = 1;
            }
        }

        if (stageManager.CheckWhimActive(7))
        {
            if (faction == Faction.Army && !isBuilding)
            {
                fly = true;
                groundOnly = false;
            }
        }

        if (stageManager.CheckWhimActive(20))
        {
            if (!isBuilding && melee)
            {
                addStealHeath = true;
            }
        }

        if (stageManager.CheckWhimActive(36))
        {
            if (!isBuilding && fly)
            {
                maxHP += basicHP * 2;
                currentHP = maxHP;
            }
        }

        if (stageManager.CheckWhimActive(37))
        {
            if (!isBuilding && melee)
            {
                maxHP += basicHP * 2;
                currentHP = maxHP;
            }

            if (!isBuilding && !melee)
            {
                currentAtk += basicAtk * 2;
            }
        }

        if (stageManager.CheckWhimActive(40))
        {
            if (LevelManager.instance.currentLevel == 1)
            {
                if (!isBuilding && faction == Faction.Army)
                {
                    maxHP += basicHP * 2;
                    currentHP = maxHP;
                    currentAtk += basicAtk * 2;
                }
            }
        }

        if (stageManager.CheckWhimActive(41))
        {
            if (!isBuilding && faction == Faction.Army)
            {
                currentAtk += UnityEngine.Mathf.RoundToInt(basicAtk / 2);
            }
        }

        if (stageManager.CheckWhimActive(46))
        {
            if (!isBuilding)
            {
                antiArmour = false;
            }
        }

        // This check runs after whim 46, so when both whims are active antiArmour ends up true.
        if (stageManager.CheckWhimActive(24))
        {
            if (!isBuilding)
            {
                antiArmour = true;
            }
        }

        if (commanderManager.currentCommander.id == 16)
        {
            if (faction == Faction.Army && !isBuilding)
            {
                isInvincible = true;
            }
        }

        if (commanderManager.currentCommander.id == 18)
        {
            if (faction == Faction.Army && !isBuilding && !commander_18_Done)
            {
                // Adds one armour per full hundred ash. The flag keeps a repeated Start from
                // stacking it.
                armour += Mathf.FloorToInt(commanderManager.ashCount / 100);
                commander_18_Done = true;
            }
        }

        if (commanderManager.currentCommander.id == 23)
        {
            if (faction == Faction.Army && melee && nameKey != "UnitName_31")
            {
                // Going through SetAttackRange also lengthens the NavMesh stopping distance by 3.
                SetAttackRange(attackRange + 3);
            }
        }

        if (commanderManager.currentCommander.id == 20)
        {
            if (faction == Faction.Army && !isBuilding)
            {
                Commander_20 commander_20 = commanderManager.currentCommander.GetComponent<Commander_20>();
                // The commander's type value unlocks these bonuses in steps: above 1 antiArmour,
                // above 2 +5 armour, above 3 +50% base attack, above 5 +basicHP.
                if (commander_20.type > 1)
                {
                    antiArmour = true;
                }
                if (commander_20.type > 2)
                {
                    armour += 5;
                }
                if (commander_20.type > 3)
                {
                    currentAtk += Mathf.RoundToInt(basicAtk * 0.5f);
                }
                if (commander_20.type > 5)
                {
                    maxHP += basicHP;
                    currentHP = maxHP;
                }
            }

        }

        // Subclass start logic runs after the commander effects but before the army relics below,
        // so the relic armour rules see whatever armour the subclass left.
        UnitSpecialStart();

        //update relics according to battle start
        if (faction == Faction.Army)
        {
            if (relicManager.CheckRelicActive(152))
            {
                // Runs after every earlier armour gain in Start, so this relic cancels all of
                // them.
                armour = 0f;
            }

            if (relicManager.CheckRelicActive(153))
            {
                // Needs armour to be exactly zero at this point, either from relic 152 just above
                // or from a zero starting value.
                if (armour == 0f)
                {
                    maxHP += basicHP / 2;
                    currentHP = maxHP;
                }
            }
        }

        startEffectDone = true;
    }

    private void Update()
    {
        unitLifeTime += Time.deltaTime;
        detectionTimer += Time.deltaTime;
        AttackTimer += Time.deltaTime;
        flipTimer += Time.deltaTime;
        findPathTimer += Time.deltaTime;

        searchCountTimer += UnityEngine.Time.deltaTime;
        // The crowd-size tuning is refreshed every 5 seconds rather than every frame.
        if (searchCountTimer >= 5)
        {
            searchCountTimer = 0;
            UpdateSearchCountAndFindTargetCooldown();
        }

        //ash commander boss can live for 5 secs
        if (unitLifeTime >= 5f)
        {
            // With commander 16, army units spawned in Start as invincible lose that state after 5
            // seconds of life; luggage units keep it.
            if (isInvincible && !isLuggage && commanderManager.currentCommander.id == 16)
            {
                isInvincible = false;
            }
        }

        if (currentHP >= 10000)
        {
            if (!isLuggage && !isBuilding && faction == Faction.Army)
            {
                unitManager.hasUnitHPmoreThan10000 = true; //achievement
            }
        }

        UnitSpecialUpdate();
    }

    //override by each unit
    protected virtual void UnitSpecialAwake() { }

    //override by each unit
    protected virtual void UnitSpecialStart() { }

    //override by each unit
    protected virtual void UnitSpecialUpdate() { }

    /// <summary>
    /// Picks the search cadence from the total unit count including buildings. For example, 100
    /// units falls in the 80 to 200 band, giving findTargetCooldown 1s, findPathCooldown 0.5s and a
    /// 10-slot buffer. Luggage units keep their current values.
    /// </summary>
    protected virtual void UpdateSearchCountAndFindTargetCooldown()
    {
        if (isLuggage)
        {
            return;
        }

        int totalUnitCount = unitManager.allUnitListIncludingBuildings.Count;
        //update searchCount to optimize
        if (totalUnitCount <= 40)
        {
            findTargetCooldown = 0.25f;
            findPathCooldown = 0.1f;
            searchCount = 40;
        }

        if (totalUnitCount > 40 && totalUnitCount <= 80)
        {
            findTargetCooldown = 0.5f;
            findPathCooldown = 0.2f;
            searchCount = 20;
        }

        if (totalUnitCount > 80 && totalUnitCount <= 200)
        {
            findTargetCooldown = 1f;
            findPathCooldown = 0.5f;
            searchCount = 10;
        }

        if (totalUnitCount > 200 && totalUnitCount <= 500)
        {
            findTargetCooldown = 1.5f;
            findPathCooldown = 1f;
            searchCount = 10;
        }

        if (totalUnitCount > 500 && totalUnitCount <= 700)
        {
            findTargetCooldown = 2f;
            findPathCooldown = 1.5f;
            searchCount = 10;
        }

        if (totalUnitCount > 700)
        {
            findTargetCooldown = 3f;
            findPathCooldown = 2.0f;
            searchCount = 10;
        }
    }

    /// <summary>
    /// Overwrites the attack outright, dropping any bonuses already added.
    /// </summary>
    public void SetAtkValue(float atk)
    {
        currentAtk = atk;
    }

    /// <summary>
    /// Sets maximum and current HP together, so the unit ends up at full health.
    /// </summary>
    public void SetHP(float hp)
    {
        maxHP = hp;
        currentHP = hp;
    }

    public void SetSpeed(float speed)
    {
        moveSpeed = speed;
        if (navMeshAgent != null)
        {
            navMeshAgent.speed = moveSpeed;
        }
    }

    /// <summary>
    /// Call this instead of writing attackRange directly, so the NavMesh agent stops at the same
    /// distance the attack checks use.
    /// </summary>
    public void SetAttackRange(float range)
    {
        attackRange = range;

        if (navMeshAgent != null)
        {
            navMeshAgent.stoppingDistance = attackRange;
        }
    }

    /// <summary>
    /// Shows the blue ring, hides the red one and recolours the health bar fill. Each step is
    /// skipped when that object was not cached, as with buildings.
    /// </summary>
    public void SetFactionArmy()
    {
        faction = Faction.Army;
        if (blueCircle != null)
        {
            blueCircle.SetActive(true);
        }
        if (redCircle != null)
        {
            redCircle.SetActive(false);
        }

        UnityEngine.Color greenColor;
        // The colour is applied only if the HTML string parses.
        if (UnityEngine.ColorUtility.TryParseHtmlString("#46FF39", out greenColor))
        {
            if (healthSliderColor != null)
            {
                healthSliderColor.color = greenColor; 
            }
        }
    }

    /// <summary>
    /// Turns on the red ring and recolours the health bar fill; the blue ring is left as it is.
    /// </summary>
    public void SetFactionEnemy()
    {
        faction = Faction.Enemy;
        if (redCircle != null)
        {
            redCircle.SetActive(true);
        }

        UnityEngine.Color redColor;
        if (UnityEngine.ColorUtility.TryParseHtmlString("#FF3939", out redColor))
        {
            if (healthSliderColor != null)
            {
                healthSliderColor.color = redColor;
            }
        }
    }

    /// <summary>
    /// The guards run in a fixed order: luggage, already dead, invincible, parry, the whim 45
    /// minimum, army building invincibility, and the commander 6 buff. Only the invincible, parry
    /// and commander 6 checks can be bypassed with forceKill. For example, with whim 45 a 3-damage
    /// hit becomes 10.
    /// </summary>
    public void TakeDamage(float damage, bool playSound = true, bool floatNumber = true, bool forceKill = false, bool isBlackHole = false, bool noRenekton = false, bool isharm = false, bool isCrit = false, bool canProc = true)
    {

        if (isLuggage)
        {
            return;
        }

        // A dead unit ignores further hits, so Die runs once per death when reached through here.
        if (currentHP <= 0)
        {
            return;
        }

        if (isInvincible && !forceKill)
        {
            return;
        }

        if (parryDamageCount > 0 && !forceKill)
        {
            // A parry is used up even on a hit that would have been clamped to 1 damage.
            parryDamageCount--;
            return;
        }

        if (whimManager == null)
        {
            whimManager = WhimManager.instance;
        }
        if (whimManager.CheckWhimActive(45))
        {
            if (damage < 10)
            {
                damage = 10;
            }
        }

        if (isBuilding)
        {
            if (faction == Faction.Army)
            {
                if (BuildingManager.instance.allBuildingInvincibleTime > 0)
                {
                    return;
                }
            }
        }

        if (commanderManager.currentCommander.id == 6)
        {
            if (faction == Faction.Army)
            {
                if (commanderManager.currentCommander.GetComponent<Commander_6>().hasBuff)
                {
                    if (!forceKill)
                    {
                        return;
                    }
                }
            }
        }

        // Any hit that gets past the guards removes at least 1 HP.
        if (damage <= 0)
        {
            damage = 1;
        }

        currentHP -= damage;
        UpdateHealthBar();

        if (floatNumber)
        {
            DamageNumberController.instance.SpawnDamageNumber(damage, transform.position);
        }

        // Die runs before the flash and hit sound, so those still play on the killing blow.
        if (currentHP <= 0f)
        {
            Die();
        }

        if (sprite != null)
        {
            FlashWhite();
        }

        if (audioManager != null)
        {
            if (playSound)
            {
                audioManager.PlayHitSound(transform.position);
            }
        }
    }

    /// <summary>
    /// Whim 42 triples the heal, and the amount is then capped at missing HP. For example, a 10
    /// heal on 95 of 100 HP becomes 30, is cut to 5, and 5 is shown as the floating number.
    /// </summary>
    public void RecoverHP(float healCount, bool spawnEffect = true, bool floatNumber = true, bool isaffectedByRelic = false, bool showHPVFX = true, bool weakBoost = false, bool statsBoost = false)
    {
        if (currentHP <= 0f)
        {
            return;
        }

        if (whimManager.CheckWhimActive(42))
        {
            healCount += healCount * 2;
        }

        if (maxHP - currentHP > healCount)
        {
            currentHP += healCount;
        }
        else
        {
            healCount = maxHP - currentHP;
            currentHP = maxHP;
        }
        UpdateHealthBar();

        if (spawnEffect && showHPVFX)
        {
            HealNumberController.instance.SpawnHealEffect(transform.position);
        }

        if (floatNumber)
        {
            // A heal at full HP shows no number, but the heal effect above may still have spawned.
            if (healCount == 0)
            {
                return;
            }
            HealNumberController.instance.SpawnHealNumber(healCount, transform.position);
        }
    }

    /// <summary>
    /// A subclass can refuse death by returning false from UnitSpecialDie. HP then stays at or
    /// below zero while the unit stays active.
    /// </summary>
    public void Die()
    {
        if (!UnitSpecialDie()) //if (bool property is true, cant die)
        {
            return;
        }

        if (faction == Faction.Army)
        {
            if (!isLuggage)
            {
                if (!GetComponent<Building>())
                {
                    unitManager.RecordLastDeadUnit(this);
                }
            }
        }

        // Turning off the collider first removes this unit from physics queries, including the
        // commander 8 box search below, so it cannot pick itself.
        GetComponent<Collider2D>().enabled = false;

        if (navMeshAgent != null)
        {
            navMeshAgent.speed = 0;
        }

        Building building = GetComponent<Building>();

        if (building)
        {
            if (faction == Faction.Army)
            {
                building.SummonLuggage();
            }

            building.TransitionToDisable();

            if (building.currentCell != null)
            {
                building.currentCell.currentCellBuilding = null;
                building.currentCell.SetCellColor();
            }

            // With no buildings left in BuildingManager's list, the stage ends in failure.
            // Otherwise commander 14 gives 50 soul to each building with that name key.
            if (BuildingManager.instance.buildingList.Count <= 0)
            {
                GameManager.Instance.GameEndFail();
            }
            else
            {
                if (commanderManager.currentCommander.id == 14)
                {
                    foreach (Building b in BuildingManager.instance.buildingList)
                    {
                        if (b.nameKey == "BuildingName_136")//軍火商
                        {
                            b.AddSoul(50, true);
                        }
                    }
                }
            }
        }
        else
        {
            if (faction == Faction.Enemy)
            {
                if (commanderManager.currentCommander.id == 4)
                {
                    unitManager.Commander4_SummonSkeleton(transform.position);
                }

                // Each building with this name key adds 2 gold per enemy death, so two such
                // buildings add 4.
                foreach (Building b in BuildingManager.instance.buildingList)
                {
                    if (b.nameKey == "BuildingName_124")//強盜
                    {
                        GoldManager.Instance.AddGold(2, false);
                        ProduceNumberController.instance.SpawnProduceGoldNumber(2, b.transform.position);
                    }
                }

                unitManager.RemoveFromEnemyList(this);

                if (commanderManager.currentCommander.id == 6)
                {
                    commanderManager.killCount_6 += 1;
                    // Every needKillCount_6 enemy deaths grant the commander 6 buff, and the count
                    // then starts again from zero.
                    if (commanderManager.killCount_6 >= commanderManager.needKillCount_6)
                    {
                        commanderManager.currentCommander.GetComponent<Commander_6>().AddBuff();
                        commanderManager.killCount_6 = 0;
                    }
                }

                if (commanderManager.currentCommander.id == 27)
                {
                    commanderManager.currentCommander.skillCurrentCoolDown -= 0.5f;
                }

            }

            if (faction == Faction.Army)
            {
                unitManager.RemoveFromArmyList(this); 

                if (!isLuggage)
                {
                    if (commanderManager.currentCommander.id == 8)
                    {

                        // Commander 8 passes a fifth of the dead unit's maxHP, rounded, to the
                        // first living allied non-building found in a 3x3 box. For example, maxHP
                        // 100 gives +20 maximum HP but no current HP, and the break stops after
                        // one recipient.
                        Collider2D[] colliders = Physics2D.OverlapBoxAll(transform.position, new Vector2(3, 3), 0);

                        foreach (var collider in colliders)
                        {
                            Unit unit = collider.GetComponent<Unit>();
                            if (unit != null)
                            {
                                if (!unit.isBuilding)
                                {
                                    if (!unit.IsEnemy(this))
                                    {
                                        if (unit.currentHP > 0)
                                        {
                                            unit.maxHP += Mathf.RoundToInt(maxHP / 5);
                                            unit.UpdateHealthBar();
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                if (commanderManager.currentCommander.race == 2)
                {
                    foreach (Building b in BuildingManager.instance.buildingList)
                    {
                        if (b.nameKey == "BuildingName_139")//曼德拉草
                        {
                            b.AddSoul(1, false);
                        }
                    }
                }

                if (relicManager.CheckRelicActive(178))
                {
                    PartsManager.instance.SubParts(2, false);
                }
            }

            UnitDieRelics();

            animator.SetBool("Moving", false);
            animator.SetTrigger("Die");
        }

        // The delay leaves time for the Die animation before the object is removed; buildings are
        // removed on the same delay.
        Destroy(gameObject, 1f);
    }

    /// <summary>
    /// Army deaths and enemy deaths each check their own pair of relics, which grant parts or a
    /// higher parts limit per death.
    /// </summary>
    private void UnitDieRelics()
    {
        if (faction == Faction.Army)
        {
            if (relicManager.CheckRelicActive(139))
            {
                PartsManager.instance.AddParts(2, false);
            }
            if (relicManager.CheckRelicActive(140))
            {
                PartsManager.instance.AddPartsLimit(2, false);
            }
        }

        if (faction == Faction.Enemy)
        {
            if (relicManager.CheckRelicActive(141))
            {
                PartsManager.instance.AddParts(2, false);
            }
            if (relicManager.CheckRelicActive(142))
            {
                PartsManager.instance.AddPartsLimit(2, false);
            }
        }
    }

    //update healthSlider
    public void UpdateHealthBar()
    {
        // The bar stays hidden from Awake until the first damage or heal shows it.
        if (!healthSlider.gameObject.activeSelf)
        {
            healthSlider.gameObject.SetActive(true);
        }
        healthSlider.maxValue = maxHP;
        healthSlider.value = currentHP;
    }

    /// <summary>
    /// Faces the sprite toward the target's x. On the left side the fire point's x is forced
    /// negative with the absolute value, whatever the sign of its default. An equal x leaves the
    /// sprite as it is.
    /// </summary>
    public void FlipSprite()
    {
        if (target == null)
        {
            return;
        }

        Vector3 currentPosition = transform.position;
        Vector3 targetPosition = target.position;
        Vector3 moveDirection = targetPosition - currentPosition;

        if (sprite != null)
        {
            if (moveDirection.x > 0)
            {
                sprite.flipX = false;
                if (firePointDefaultPosition != null)
                {
                    firePoint.localPosition = firePointDefaultPosition.Value;
                }
            }
            else if (moveDirection.x < 0)
            {
                sprite.flipX = true;
                if (firePointDefaultPosition != null)
                {
                    firePoint.localPosition = new Vector3(Mathf.Abs(firePointDefaultPosition.Value.x) * -1, firePointDefaultPosition.Value.y, firePointDefaultPosition.Value.z);
                }
            }
        }
    }

    /// <summary>
    /// A hacked unit treats its own faction as hostile, except units that carry an EnemyTower or
    /// EnemyBase component.
    /// </summary>
    public bool IsEnemy(Unit unit)
    {
        if (unit == null)
            return false;

        if (!isHacked)
        {
            return (faction == Faction.Enemy && unit.faction == Faction.Army) ||
                   (faction == Faction.Army && unit.faction == Faction.Enemy);
        }
        else
        {
            return !unit.GetComponent<EnemyTower>() && !unit.GetComponent<EnemyBase>() && ((faction == Faction.Enemy && unit.faction == Faction.Enemy) || (faction == Faction.Army && unit.faction == Faction.Army));
        }
    }

    /// <summary>
    /// Expects target and navMeshAgent to be set. Flipping and path updates are throttled by their
    /// own timers, while the Moving flag is set every call.
    /// </summary>
    public void MoveTowardsTarget()
    {
        if (flipTimer >= flipSpriteCooldown)
        {
            FlipSprite();
            flipTimer = 0f;
        }
        if (findPathTimer >= findPathCooldown)
        {
            navMeshAgent.SetDestination(target.position);
            findPathTimer = 0;
        }

        if (!animator.GetBool("Moving"))
        {
            animator.SetBool("Moving", true);
        }
    }

    public void Attack()
    {
        // A dead, missing or no-longer-hostile target is dropped, so the next AI tick searches
        // again.
        if (target == null || target.GetComponent<Unit>() == null || target.GetComponent<Unit>().currentHP <= 0 || !IsEnemy(target.GetComponent<Unit>()))
        {
            target = null;
            return;
        }

        animator.SetBool("Moving", false);
        animator.SetTrigger("Attack");

        FlipSprite();
        // Invoke looks the methods up by name on this instance, so renaming DealDamage,
        // UnitSpecialAttackEffect or PlayAttackSound stops these delayed calls.
        Invoke("DealDamage", attackWindupTime);
        Invoke("UnitSpecialAttackEffect", attackWindupTime); 
        Invoke("PlayAttackSound", attackSoundDelay);
        
        AttackTimer = 0f;
    }

    //override by each unit
    protected virtual void UnitSpecialAttackEffect() { }

    public void PlayAttackSound()
    {
        if (attackSound != null)
        {
            if (audioManager != null)
            {
                // Enemy attack sounds play at half volume.
                if (faction == Faction.Enemy)
                {
                    audioManager.PlaySFXWithDistance(attackSound, transform.position, attackSoundVolume * 0.5f);
                }
                else
                {
                    audioManager.PlaySFXWithDistance(attackSound, transform.position, attackSoundVolume);
                }
            }
        }
    }

    /// <summary>
    /// Runs after the windup delay, so the target is checked again for life and range at the moment
    /// of impact, not when the swing started.
    /// </summary>
    private void DealDamage()
    {
        // A unit killed during its windup deals no damage.
        if (currentHP <= 0)
        {
            return;
        }

        if (!UnitSpecialDealDamage()) //if (bool property is true, miss the attack)
        {
            return;
        }

        if ((target != null) && (target.GetComponent<Unit>() != null))
        {
            if (target.GetComponent<Unit>().currentHP > 0)
            {
                if (!CheckTargetInRangeBeforeDealDamage())
                {
                    return;
                }

                Unit targetUnit = target.GetComponent<Unit>();
                float damageToDeal = currentAtk;
                // Lifesteal heals by the damage after armour, without the heal effect but with a
                // floating number.
                float finalDamage = CalculateDamageByTargetArmour(targetUnit, damageToDeal);

                targetUnit.TakeDamage(finalDamage);
                if (stealHealth || addStealHeath)//吸血-伯爵damage回血
                {
                    RecoverHP(finalDamage, false);
                }
            }
        }
    }

    //override by each unit
    protected virtual bool UnitSpecialDealDamage() {
        return true;
    }

    //override by each unit
    protected virtual bool UnitSpecialDie()
    {
        return true;
    }

    /// <summary>
    /// Uses the same distance test as the AI loops: attack range plus the target's radius. It
    /// expects target to be non-null and to carry a Unit.
    /// </summary>
    public bool CheckTargetInRangeBeforeDealDamage()
    {
        float distance = Vector2.Distance(transform.position, target.position);
        float targetRadius = target.GetComponent<Unit>().radius;
        if (distance > (attackRange + targetRadius))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Subtracts the target's armour, with a floor of 1. For example, 10 attack against armour 4
    /// deals 6, and against armour 9.5 the 0.5 left is raised to 1.
    /// </summary>
    public float CalculateDamageByTargetArmour(Unit targetUnit, float inputDamage)
    {
        if (antiArmour)
        {
            return inputDamage;
        }

        if (inputDamage - targetUnit.armour > 1f)
        {
            return inputDamage - targetUnit.armour;
        }
        else
        {
            return 1f;
        }
    }

    /// <summary>
    /// Checks two boxes, each searchRadius/5 wide and 3 tall, centred searchRadius/3 to the left
    /// and right. With searchRadius 50 each box spans about 11.7 to 21.7 units out from the unit.
    /// Each box returns at most searchCount colliders, and the nearest valid enemy across both
    /// becomes the target.
    /// </summary>
    public void FindHorizontalTarget()
    {
        Vector2 horizontalBoxSize = new Vector2(searchRadius / 5, 3f);

        // 創建兩個陣列來存儲左右兩側的碰撞體
        Collider2D[] leftColliders = new Collider2D[searchCount];
        Collider2D[] rightColliders = new Collider2D[searchCount];

        // 檢查左側範圍
        int leftCount = Physics2D.OverlapBoxNonAlloc(transform.position + Vector3.left * (searchRadius / 3), horizontalBoxSize, 0, leftColliders);
        // 檢查右側範圍
        int rightCount = Physics2D.OverlapBoxNonAlloc(transform.position + Vector3.right * (searchRadius / 3), horizontalBoxSize, 0, rightColliders);

        // 合併左右兩側找到的潛在目標
        List<Unit> potentialTargets = new List<Unit>();

        for (int i = 0; i < leftCount; i++)
        {
            Unit unit = leftColliders[i].GetComponent<Unit>();
            if (unit != null && IsEnemy(unit))
            {
                potentialTargets.Add(unit);
            }
        }

        for (int i = 0; i < rightCount; i++)
        {
            Unit unit = rightColliders[i].GetComponent<Unit>();
            if (unit != null && IsEnemy(unit))
            {
                potentialTargets.Add(unit);
            }
        }

        // 如果有找到目標，選擇最近的目標
        if (potentialTargets.Count != 0)
        {
            Unit nearestTarget = null;
            float nearestDistance = Mathf.Infinity;

            foreach (Unit unit in potentialTargets)
            {
                float distance = Vector2.Distance(transform.position, unit.transform.position);
                if (distance < nearestDistance && distance > attackBlind && FlyGroundAvailable(unit))
                {
                    // A target this unit may not take is skipped, so it does not shorten the search.
                    if (buildingOnly)
                    {
                        if (!unit.GetComponent<Building>())
                        {
                            continue;
                        }
                    }

                    if (unitOnly)
                    {
                        if (unit.GetComponent<Building>())
                        {
                            continue;
                        }
                    }

                    nearestDistance = distance;
                    nearestTarget = unit;
                }
            }

            // If no box finds a candidate, target is left untouched.
            if (nearestTarget != null)
            {
                target = nearestTarget.transform;
                FlipSprite();
            }
        }
    }

    /// <summary>
    /// Falls back to a full scan of every unit and building only when the box search found nothing.
    /// ToArray copies the list first so the loop reads a snapshot.
    /// </summary>
    public void FindTarget()
    {
        FindHorizontalTarget(); //首先尋找左右兩側的敵人

        if (target != null)
        {
            return;
        }

        Unit[] allTargets = unitManager.allUnitListIncludingBuildings.ToArray();
        Unit nearestTarget = null;
        float nearestDistance = Mathf.Infinity;

        foreach (var t in allTargets)
        {
            if (IsEnemy(t))
            {
                if (t != null)
                {
                    float distance = Vector2.Distance(transform.position, t.transform.position);
                    if (distance < nearestDistance && distance > attackBlind && FlyGroundAvailable(t))
                    {
                        // A target this unit may not take is skipped, so it does not shorten the search.
                        if (buildingOnly)
                        {
                            if (!t.GetComponent<Building>())
                            {
                                continue;
                            }
                        }

                        if (unitOnly)
                        {
                            if (t.GetComponent<Building>())
                            {
                                continue;
                            }
                        }

                        nearestDistance = distance;
                        nearestTarget = t;
                    }
                }
            }
        }

        if (nearestTarget != null)
        {
            target = nearestTarget.transform;
            FlipSprite();
        }
    }

    /// <summary>
    /// The collider buffer comes from a NonAlloc query, so slots past the hit count are null and
    /// are skipped here.
    /// </summary>
    public void ReTargetInRange(Collider2D[] colliders)
    {
        Unit nearestTarget = null;
        float nearestDistance = Mathf.Infinity;

        foreach (var t in colliders) //ReTarget
        {
            if (t == null)
            {
                continue;
            }

            Unit unit = t.GetComponent<Unit>();
            if (unit != null && IsEnemy(unit))
            {
                float distance = Vector2.Distance(transform.position, unit.transform.position);
                if (distance < nearestDistance && distance > attackBlind && FlyGroundAvailable(unit))
                {
                    // A target this unit may not take is skipped, so it does not shorten the search.
                    if (buildingOnly)
                    {
                        if (!unit.GetComponent<Building>())
                        {
                            continue;
                        }
                    }

                    if (unitOnly)
                    {
                        if (unit.GetComponent<Building>())
                        {
                            continue;
                        }
                    }

                    nearestDistance = distance;
                    nearestTarget = unit;
                }
            }
        }
        if (nearestTarget != null)
        {
            target = nearestTarget.transform;
            FlipSprite();
        }
    }

    /// <summary>
    /// Looks within the bare attackRange, without the target radius. If any enemy is that close,
    /// the nearest valid one replaces the current target, so a unit walking toward a distant foe
    /// switches to one beside it.
    /// </summary>
    public void TryToReTarget()
    {
        Collider2D[] colliders = new Collider2D[searchCount];
        int numColliders = Physics2D.OverlapCircleNonAlloc(transform.position, attackRange, colliders);

        if (numColliders == 0)
        {
            return;
        }

        int enemyCount = 0;
        for (int i = 0; i < numColliders; i++) //check it has enemy in attackRange or not
        {
            Unit t = colliders[i].GetComponent<Unit>();
            if (t != null && IsEnemy(t))
            {
                enemyCount += 1;
            }
        }

        if (enemyCount >= 1)
        {
            ReTargetInRange(colliders);
        }
    }
    /// <summary>
    /// A unit with no target searches at most once per findTargetCooldown. A unit with a target
    /// does nothing until AttackTimer is full, so during the cooldown it neither moves nor
    /// re-paths.
    /// </summary>
    public void SoldierAI()
    {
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

            //檢查距離是否接近半徑總和 或是 attackRange
            if (distance <= (attackRange + targetRadius))
            {
                Attack();
            }
            else
            {
                TryToReTarget();
                MoveTowardsTarget();
            }
        }
    }
    /// <summary>
    /// Unlike SoldierAI, an idle unit searches only when its attack is ready.
    /// </summary>
    public void ArcherAI()
    {
        if (target == null)
        {
            if (AttackTimer >= attackCooldown)
            {
                if (Time.time - lastFindTargetTime >= findTargetCooldown)
                {
                    FindTarget();
                    lastFindTargetTime = Time.time;
                }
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

            //檢查距離是否接近半徑總和 或是 attackRange
            if (distance <= (attackRange + targetRadius))
            {
                // Sending the agent to its own position stops it before firing.
                navMeshAgent.SetDestination(transform.position);
                animator.SetBool("Moving", false);
                animator.SetTrigger("Attack");
                FlipSprite();
                AttackTimer = 0f;
                // FireBullet is resolved by name on this instance when the delay ends, so the
                // component running ArcherAI needs a method with that name.
                Invoke("FireBullet", attackWindupTime);
                Invoke("PlayAttackSound", attackSoundDelay);
            }
            else
            {
                TryToReTarget();
                MoveTowardsTarget();
            }
        }
    }

    public bool FlyGroundAvailable(Unit unit)
    {
        if (groundOnly)
        {
            if (unit.fly)
            {
                return false;
            }

            return true;
        }

        return true;
    }

    /// <summary>
    /// Adds the global bonuses, each scaled from basicAtk or basicHP and rounded up. For example,
    /// basicAtk 10 with atkBonus 0.15 gains ceil(1.5) = 2. Move speed compounds instead: 2 with a
    /// 0.1 bonus and a 0.1 melee bonus becomes 2.2, then 2.42. Needs navMeshAgent to be set.
    /// </summary>
    public void SetAttributeBonus()
    {
        currentAtk += Mathf.Ceil(basicAtk * unitManager.atkBonus);
        if (!melee)
        {
            currentAtk += Mathf.Ceil(basicAtk * unitManager.atkBonus_Range);
        }
        else
        {
            currentAtk += Mathf.Ceil(basicAtk * unitManager.atkBonus_Melee);
        }

        if (currentAtk <= 1)
        {
            currentAtk = 1;
        }

        maxHP += Mathf.Ceil(basicHP * unitManager.hpBonus);
        if (melee)
        {
            maxHP += Mathf.Ceil(basicHP * unitManager.hpBonus_Melee);
        }
        else
        {
            maxHP += Mathf.Ceil(basicHP * unitManager.hpBonus_Range);
        }

        if (maxHP <= 1)
        {
            maxHP = 1;
        }

        currentHP = maxHP;

        moveSpeed += moveSpeed * unitManager.moveSpeedBonus;
        if (melee)
        {
            moveSpeed += moveSpeed * unitManager.moveSpeedBonus_Melee;
        }

        if (moveSpeed <= 0.1)
        {
            moveSpeed = 0.1f;
        }
        navMeshAgent.speed = moveSpeed;

        // The armour bonus is a fraction of current armour rounded up, so a unit with 0 armour
        // gains nothing from it; the flat melee bonus still applies.
        armour += Mathf.Ceil(armour * unitManager.armourBonus);
        if (melee)
        {
            armour += unitManager.armourBonus_Melee;
        }
        if (armour <= 0)
        {
            armour = 0;
        }

        // The race 2 portal bonuses come after the clamps above, so they are added to the already
        // clamped values.
        if (race == 2)
        {
            currentAtk += Mathf.Ceil(basicAtk * unitManager.portalManager.ATKBonus);

            maxHP += Mathf.Ceil(basicHP * unitManager.portalManager.HPBonus);
            currentHP = maxHP;

            if (fly)
            {
                currentAtk += Mathf.Ceil(basicAtk * unitManager.portalManager.ATKBonus_Flying);
            }
            else
            {
                maxHP += Mathf.Ceil(basicHP * unitManager.portalManager.HPBonus_Ground);
                currentHP = maxHP;
            }
        }
    }

    /// <summary>
    /// Stopping the running fade before starting a new one makes each hit restart the flash at full
    /// strength.
    /// </summary>
    public void FlashWhite()
    {
        if (flashCoroutine != null)
        {
            StopCoroutine(flashCoroutine);
        }

        flashCoroutine = StartCoroutine(FlashCoroutine());
    }
    /// <summary>
    /// Fades _FlashAmount from 1 to 0 over 0.25 seconds. For example, 0.1 seconds in it is 1 -
    /// 0.1/0.25 = 0.6, and the final set clears any overshoot.
    /// </summary>
    private IEnumerator FlashCoroutine()
    {
        material.SetFloat("_FlashAmount", 1f);

        float duration = 0.25f;
        float elapsed = 0f;

        // 逐漸減少 _FlashAmount
        while (elapsed < duration)
        {
            elapsed += UnityEngine.Time.deltaTime;
            float flashAmount = 1f - (elapsed / duration);
            material.SetFloat("_FlashAmount", flashAmount);
            yield return null;  // 等待下一幀
        }

        // 恢復到完全無閃爍狀態
        material.SetFloat("_FlashAmount", 0f);
    }

    public void SummonUnit(Unit summonedUnit)
    {
        if (summonedUnit == null)
        {
            return;
        }

        // Spawns within half a unit of the summoner on each axis.
        Vector3 spawnPoint = transform.position + Vector3.right * Random.Range(-0.5f, 0.5f) + Vector3.up * Random.Range(-0.5f, 0.5f);

        if (faction == Faction.Army)
        {
            // A full army list cancels the summon silently.
            if (UnitManager.instance.armyUnitList.Count >= UnitManager.instance.armyUnitLimit)
            {
                return;
            }

            Unit newUnit = Instantiate(summonedUnit, spawnPoint, Quaternion.identity);
            newUnit.SetFactionArmy();
            // Only army summons get the global bonuses; enemy summons keep their prefab stats,
            // apart from what their own Start adds.
            newUnit.SetAttributeBonus();
            UnitManager.instance.AddToArmyList(newUnit);
        }
        else if (faction == Faction.Enemy)
        {
            if (UnitManager.instance.enemyUnitList.Count >= UnitManager.instance.enemyUnitLimit)
            {
                return;
            }

            Unit newUnit = Instantiate(summonedUnit, spawnPoint, Quaternion.identity);
            newUnit.SetFactionEnemy();
            UnitManager.instance.AddToEnemyList(newUnit);
        }
    }
}

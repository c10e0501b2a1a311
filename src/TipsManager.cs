/*
 * Shows hover tooltips for world objects on a UI canvas. Each frame, Update skips all work when
 * the pointer is over UI. Otherwise it point-tests the cursor against the Unit physics layer and
 * hands the hit collider's Unit, MineSub or Portal component to the matching spawn method. Each
 * spawn method converts the mouse position into this canvas's local space, adds an offset, moves
 * its panel there and fills it through an Update…Info method that builds localized strings with
 * LanguageDynamic.CombineText. Awake must run first, since it sets the static instance, the canvas
 * reference, the main camera and the layer mask that Update depends on.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TipsManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to this component's own GameObject; its RectTransform is the space into which
    /// every tooltip position is converted.
    /// </summary>
    [HideInInspector]
    public GameObject canvas;

    public GameObject unitTips;
    public GameObject buildingTips;
    public GameObject mineTips;
    public GameObject portalTip;

    /// <summary>
    /// Added to the converted cursor point for the unit, building and mine panels, so with the
    /// default (150, 50) a panel sits 150 units right and 50 up from the cursor in canvas-local
    /// space.
    /// </summary>
    public Vector2 offset = new Vector2(150f, 50f);
    public Vector2 cardTipOffset = new Vector2(150f, 50f);
    /// <summary>
    /// Used only by spawnPortalTips, in place of offset.
    /// </summary>
    private Vector2 portaloffset = new Vector2(100f, 50f);

    /// <summary>
    /// Passed to ScreenPointToLocalPointInRectangle for every conversion; it has to be the camera
    /// that renders the canvas, or the panels land away from the cursor.
    /// </summary>
    public Camera uiCamera;

    public TextMeshProUGUI unitName;
    public TextMeshProUGUI HP;
    public TextMeshProUGUI Armor;
    public TextMeshProUGUI ATK;
    public TextMeshProUGUI ATKSpeed;
    public TextMeshProUGUI ATKRange;
    public TextMeshProUGUI MoveSpeed;
    public TextMeshProUGUI UnitSpecial;
    /// <summary>
    /// Icon objects toggled in UpdateUnitInfo from the unit's antiArmour, fly and stealHealth
    /// flags; stealHealthTip, fly and antiArmor are toggled without a null check, so they must be
    /// assigned, while stealHealth may be left empty.
    /// </summary>
    public GameObject antiArmor;
    public GameObject fly;
    public GameObject stealHealth;
    public GameObject stealHealthTip;

    public TextMeshProUGUI buildingName;
    public TextMeshProUGUI buildingHP;
    public TextMeshProUGUI Production;
    public TextMeshProUGUI ProduceSpeed;
    public TextMeshProUGUI ProduceTime;
    /// <summary>
    /// Demon_CurrentSoul is shown only for race 2 buildings, and the two Dwalf_ labels only for
    /// race 3 buildings that can switch; all three are hidden otherwise.
    /// </summary>
    public TextMeshProUGUI Demon_CurrentSoul;
    public TextMeshProUGUI Dwalf_CurrentSwitch;
    public TextMeshProUGUI Dwalf_CurrentInputCost;
    public TextMeshProUGUI buildingArmor;
    public TextMeshProUGUI buildingAtk;
    public TextMeshProUGUI buildingAtkSpeed;
    public TextMeshProUGUI buildingAtkRange;
    public TextMeshProUGUI Special;

    public TextMeshProUGUI mineName;
    public TextMeshProUGUI mineProduction;
    public TextMeshProUGUI mineProduceSpeed;
    public TextMeshProUGUI mineProduceTime;
    public TextMeshProUGUI mineSpecial;

    private int unitLayerMask; // 存储 Unit 层的层掩码
    private Camera mainCamera; // 主相机引用

    /// <summary>
    /// Read only for race 2 buildings, where the current commander's id and its Commander_20 type
    /// can replace the soul count with a question mark.
    /// </summary>
    public CommanderManager commanderManager;

    //单例模式
    [HideInInspector]
    public static TipsManager instance { get; private set; }

    /// <summary>
    /// Keeps a single instance: a second copy destroys its GameObject, but Destroy takes effect at
    /// the end of the frame, so the lines after this block still run on that copy.
    /// </summary>
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }


        canvas = this.gameObject;

        // 初始化相机和层掩码
        mainCamera = Camera.main;
        unitLayerMask = LayerMask.GetMask("Unit");
    }

    void Start()
    {
    }




    void Update()
    {

        if (IsPointerOverUIElement()) // 如果鼠标在 UI 上，跳过性能消耗的射线检测
        {
            closeSceneTips(); // 确保关闭 UI 提示
            return;
        }

        //直接使用射线检测
        Vector2 mousePos = mainCamera.ScreenToWorldPoint(Input.mousePosition);
        // Start and end are the same point, so this is a point test at the cursor's world position
        // against colliders on the Unit layer; assigning to a Vector2 drops the z that
        // ScreenToWorldPoint returns.
        RaycastHit2D hit = Physics2D.Linecast(mousePos, mousePos, unitLayerMask);

        // The three component lookups are independent, so a collider carrying more than one of
        // Unit, MineSub and Portal opens more than one panel in the same frame.
        if (hit.collider != null)
        {
            Unit unit = hit.collider.GetComponent<Unit>();
            MineSub mine = hit.collider.GetComponent<MineSub>();
            Portal portal = hit.collider.GetComponent<Portal>();

            if (unit != null)
            {
                // Buildings are Units flagged isBuilding, and their stats come from the sibling
                // Building component. If that component is missing, the panel still opens, but
                // UpdateBuildingInfo returns without touching its texts.
                if (unit.isBuilding)
                {
                    spawnBuildingTips(unit.GetComponent<Building>());
                    // Hides the unit panel once the building one is open, so moving from a unit
                    // onto a building doesn't leave both visible.
                    unitTips?.SetActive(false);
                }
                else
                {
                    // The building panel closes as the unit's opens, as when moving onto a building.
                    buildingTips?.SetActive(false);
                    spawnUnitTips(unit);
                }
            }

            if (mine != null)
            {
                // Hides both unit-type panels first, so a mine never shares the screen with a
                // stale unit or building tooltip.
                unitTips?.SetActive(false);
                buildingTips?.SetActive(false);
                spawnMineTips(mine.mine);
            }

            if (portal != null)
            {
                spawnPortalTips();
            }
        }
        else
        {
            closeSceneTips(); // 仅当未指向任何对象时关闭提示
        }

    }

    /// <summary>
    /// Returns early, with the labels untouched, when the panel is unassigned. Otherwise it
    /// activates the panel, places it at cursor plus offset, then fills it. Update calls this every
    /// frame while the unit stays hovered, so the panel follows the cursor and the numbers stay
    /// current.
    /// </summary>
    public void spawnUnitTips(Unit unit)
    {
        if (unitTips == null)
        {
            return;
        }

        unitTips.SetActive(true);

        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), Input.mousePosition, uiCamera, out Vector2 tipsPosition);

        tipsPosition += offset;

        unitTips.transform.localPosition = tipsPosition;

        UpdateUnitInfo(unit);
    }

    /// <summary>
    /// Same placement as spawnUnitTips but for the building panel; a null building leaves the panel
    /// open with the texts from the last building shown.
    /// </summary>
    public void spawnBuildingTips(Building building)
    {
        if (buildingTips == null)
        {
            return;
        }

        buildingTips.SetActive(true);

        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), Input.mousePosition, uiCamera, out Vector2 tipsPosition);

        tipsPosition += offset;

        buildingTips.transform.localPosition = tipsPosition;

        UpdateBuildingInfo(building);
    }

    /// <summary>
    /// mineTips must be assigned, as it is used without a check. Texts are filled before the panel
    /// is activated, and the panel is then switched off and on once more, which reruns its
    /// OnDisable and OnEnable callbacks on every hovered frame.
    /// </summary>
    public void spawnMineTips(Mine mine)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), Input.mousePosition, uiCamera, out Vector2 tipsPosition);

        tipsPosition += offset;

        mineTips.transform.localPosition = tipsPosition;

        UpdateMineInfo(mine);

        mineTips.SetActive(true);

        mineTips.SetActive(false);
        mineTips.SetActive(true);
    }

    /// <summary>
    /// Moves the portal panel to cursor plus portaloffset and sets no texts, so the panel shows
    /// whatever content it already holds; the off/on toggle matches spawnMineTips.
    /// </summary>
    public void spawnPortalTips()
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), Input.mousePosition, uiCamera, out Vector2 tipsPosition);

        tipsPosition += portaloffset;

        portalTip.transform.localPosition = tipsPosition;

        portalTip.SetActive(true);

        portalTip.SetActive(false);
        portalTip.SetActive(true);
    }

    /// <summary>
    /// Writes every unit label. For non-enemy units whose current value exceeds its base, a
    /// coloured ▲ suffix shows the gain; enemy units always show the plain value. Example: maxHP
    /// 120, basicHP 100 and currentHP 87.6 give 88/120 followed by a coloured (20▲).
    /// </summary>
    public void UpdateUnitInfo(Unit unit)
    {
        if (unit == null)
        {
            return;
        }

        // Without a localization key, the raw unitName is shown and no separator line is appended.
        if (string.IsNullOrWhiteSpace(unit.nameKey))
        {
            unitName.text = unit.unitName;
        }
        else
        {
            //加多语言
            unitName.text = LanguageDynamic.CombineText(unit.nameKey) + "\n————————";
        }

        if (unit.maxHP <= unit.basicHP || unit.faction == Faction.Enemy)
        {
            HP.text = LanguageDynamic.CombineText("UnitTips_HP") + string.Format("{0}/{1}", Mathf.RoundToInt(unit.currentHP), Mathf.RoundToInt(unit.maxHP));
        }
        else
        {
            HP.text = LanguageDynamic.CombineText("UnitTips_HP") + string.Format("{0}/{1}", Mathf.RoundToInt(unit.currentHP), Mathf.RoundToInt(unit.maxHP))+"(<color=#83FF86>"
                + string.Format("{0}",Mathf.RoundToInt(unit.maxHP - unit.basicHP)) + "▲</color>)";
        }

        if (unit.armour <= unit.basicArmour || unit.faction == Faction.Enemy)
        {
            Armor.text = LanguageDynamic.CombineText("UnitTips_Armor") + string.Format("{0}", unit.armour);
        }
        else
        {
            Armor.text = LanguageDynamic.CombineText("UnitTips_Armor") + string.Format("{0}", unit.armour)+"(<color=#83FF86>"
                + string.Format("{0}", (unit.armour - unit.basicArmour)) + "▲</color>)";
        }

        if (unit.currentAtk <= unit.basicAtk || unit.faction == Faction.Enemy)
        {
            ATK.text = LanguageDynamic.CombineText("UnitTips_ATK") + string.Format("{0}", Mathf.RoundToInt(unit.currentAtk))+(unit.antiArmour? LanguageDynamic.CombineText("UnitTips_AntiArmor") : "");
        }
        else
        {
            ATK.text = LanguageDynamic.CombineText("UnitTips_ATK") + string.Format("{0}", Mathf.RoundToInt(unit.currentAtk))+"(<color=#83FF86>"
                + string.Format("{0}", Mathf.RoundToInt(unit.currentAtk - unit.basicAtk)) + "▲</color>)"+ (unit.antiArmour ? LanguageDynamic.CombineText("UnitTips_AntiArmor") : "");
        }

        // The reciprocal of attackCooldown is shown as the speed. A cooldown of 0.5 gives 2,
        // printed as 2. A cooldown of 0.75 gives 1.333..., printed as 1.33, because 0.## keeps at
        // most two decimals and drops trailing zeros.
        float attacksPerSecond = 1f / unit.attackCooldown;
        string atkSpeedDisplay;
        if (attacksPerSecond == (int)attacksPerSecond)
        {
            atkSpeedDisplay = ((int)attacksPerSecond).ToString();   // 直接去除尾巴零
        }
        else
        {
            atkSpeedDisplay = attacksPerSecond.ToString("0.##");    // 有小数保留两位，自动去尾零
        }

        ATKSpeed.text = LanguageDynamic.CombineText("UnitTips_AtkSpeed") + atkSpeedDisplay;

        ATKRange.text = LanguageDynamic.CombineText("UnitTips_AtkRange") + unit.attackRange.ToString("0.##") + (unit.melee ? LanguageDynamic.CombineText("UnitTips_Melee") : LanguageDynamic.CombineText("UnitTips_Ranged"));

        string moveSpeedDisplay;

        // Whole speeds print with no decimals and others with one, so 3 gives 3 and 2.44 gives
        // 2.4.
        if (unit.moveSpeed == (int)unit.moveSpeed)
        {
            moveSpeedDisplay = ((int)unit.moveSpeed).ToString();   // 直接去除尾巴零
        }
        else
        {
            moveSpeedDisplay = unit.moveSpeed.ToString("F1");    // 有小数保留一位
        }

        MoveSpeed.text = LanguageDynamic.CombineText("UnitTips_MoveSpeed") + moveSpeedDisplay + (unit.fly?LanguageDynamic.CombineText("UnitTips_Fly") : "");

        //特殊描述用特殊描述key控制，key为空隐藏文本框
        if (string.IsNullOrWhiteSpace(unit.specialDescKey))
        {
            UnitSpecial.gameObject.SetActive(false);
        }
        else
        {
            UnitSpecial.gameObject.SetActive(true);
            UnitSpecial.text = "————————\n" + LanguageDynamic.CombineText(unit.specialDescKey);
        }

        //额外特殊情况特殊处理
        if (stealHealth != null)
        {
            // The stealHealth icon appears only when the effect is added and not innate, while
            // stealHealthTip appears for either source.
            if (unit.addStealHeath && !unit.stealHealth)
            {
                stealHealth.SetActive(true);
            }
            else
            {
                stealHealth.SetActive(false);
            }
        }

        if (unit.stealHealth || unit.addStealHeath)
        {
            stealHealthTip.gameObject.SetActive(true);
        }
        else
        {
            stealHealthTip.gameObject.SetActive(false);
        }

        if (unit.fly)
        {
            fly.gameObject.SetActive(true);
        }
        else
        {
            fly.gameObject.SetActive(false);
        }

        if (unit.antiArmour)
        {
            antiArmor.gameObject.SetActive(true);
        }
        else
        {
            antiArmor.gameObject.SetActive(false);
        }

        // GetComponentInParent starts its search on the name label's own GameObject. Switching the
        // found object off and on reruns its disable and enable callbacks after all texts have
        // changed.
        RectTransform parentRect = unitName.gameObject.GetComponentInParent<RectTransform>();
        if (parentRect != null)
        {
            parentRect.gameObject.SetActive(false);
            parentRect.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Fills the building panel from the Building and its sibling Unit. Many lines depend on
    /// building.race: 1 adds type suffixes and a separator to the name, 2 shows the soul line, and
    /// 3 uses output and craft wording plus, when canSwitch, the switch and input cost lines.
    /// Without a Unit, the stat lines are hidden and the method returns before the final toggle.
    /// </summary>
    public void UpdateBuildingInfo(Building building)
    {
        if (building == null)
        {
            return;
        }

        buildingName.text = LanguageDynamic.CombineText(building.nameKey);

        if (building.race == 1)
        {

            // Types are checked independently, so a building matching several gets one bracketed
            // suffix per match, in the order Light, Stone, Rune, Cloak.
            if (building.CheckBuildingType(BuildingType.Light))
            {
                buildingName.text += " (" + LanguageDynamic.CombineText("BuildingType_1") + ")";
            }

            if (building.CheckBuildingType(BuildingType.Stone))
            {
                buildingName.text += " (" + LanguageDynamic.CombineText("BuildingType_2") + ")";
            }

            if (building.CheckBuildingType(BuildingType.Rune))
            {
                buildingName.text += " (" + LanguageDynamic.CombineText("BuildingType_3") + ")";
            }

            if (building.CheckBuildingType(BuildingType.Cloak))
            {
                buildingName.text += " (" + LanguageDynamic.CombineText("BuildingType_5") + ")";
            }

            buildingName.text += "\n<color=#FFFFFF>————————</color>";
        }


        Unit unit = building.GetComponent<Unit>();

        //生产，产出
        if ((string.IsNullOrWhiteSpace(building.productionText) || building.productionText == "null") || unit.faction == Faction.Enemy)
        {
            Production.gameObject.SetActive(false);
        }
        else
        {
            Production.gameObject.SetActive(true);
            if (building.race == 1)
            {
                Production.text =LanguageDynamic.CombineText("BuildingTips_Production") + building.productionText;
            }

            if (building.race == 3)
            {
                Production.text = LanguageDynamic.CombineText("BuildingTips_Output") + building.productionText;
            }
        }

        // A zero base speed hides both the speed and time lines.
        if (building.basicProduceSpeed == 0)
        {
            ProduceSpeed.gameObject.SetActive(false);
            ProduceTime.gameObject.SetActive(false);
        }
        else
        {
            ProduceTime.gameObject.SetActive(true);

            // Time is 100 divided by realProduceSpeed, so 50 gives 2 (shown as 2s) and 30 gives
            // 3.333... (shown as 3.3s). Float division by zero yields infinity rather than
            // throwing, so the next line resets it to 0 and the line reads 0s.
            float produceTime = 100f / building.realProduceSpeed;
            if (building.realProduceSpeed == 0f) produceTime = 0f;   // 特殊处理除以0

            string timeStr;
            if (produceTime == (int)produceTime)
            {
                timeStr = ((int)produceTime).ToString();  // 整数，去尾巴零
            }
            else
            {
                timeStr = produceTime.ToString("F1");     // 小数，一位小数，自然四舍五入
            }

            if (building.race == 1)
            {
                ProduceTime.text = LanguageDynamic.CombineText("BuildingTips_ProduceTime") + timeStr + "s";
            }

            if (building.race == 3)
            {
                ProduceTime.text = LanguageDynamic.CombineText("BuildingTips_CraftTime") + timeStr + "s";
            }
        }

        //特殊文本，建筑特殊文本使用自己的text赋值
        if (string.IsNullOrWhiteSpace(building.specialDescText) || building.specialDescText == "null")
        {
            Special.gameObject.SetActive(false);
        }
        else
        {
            Special.gameObject.SetActive(true);

            // Only race 1 gets the separator line in front of the description; other races show
            // the text as is.
            if (building.race == 1)
            {
                Special.text = "————————\n" + building.specialDescText;
            }
            else
            {
                Special.text = building.specialDescText;
            }
        }

        if (building.race == 2)
        {
            Demon_CurrentSoul.gameObject.SetActive(true);

            // A soulLimit of 999 drops the /limit part and appends a sprite instead. The commander
            // check below then replaces either text with a question mark when the current
            // commander has id 20 and its Commander_20 type is above 2.
            if (building.soulLimit == 999)
            {
                Demon_CurrentSoul.text = LanguageDynamic.CombineText("BuildingTips_CurrentSoul") + building.currentSoul.ToString()+"<sprite=6>";
            }
            else
            {
                Demon_CurrentSoul.text = LanguageDynamic.CombineText("BuildingTips_CurrentSoul") + building.currentSoul.ToString()+ "/" + building.soulLimit.ToString();
            }
            if (commanderManager.currentCommander.id == 20 && commanderManager.currentCommander.GetComponent<Commander_20>().type > 2)
            {
                Demon_CurrentSoul.text = LanguageDynamic.CombineText("BuildingTips_CurrentSoul") + "?";
            }
        }
        else
        {
            Demon_CurrentSoul.gameObject.SetActive(false);
        }

        if (building.race == 3&&building.canSwitch)
        {
            Dwalf_CurrentSwitch.gameObject.SetActive(true);

            // The three state checks overwrite one another, so if several flags are set the last
            // one, overdrive, wins; if none is set, the text keeps its previous value.
            if (building.isRunning)
            {
                Dwalf_CurrentSwitch.text = LanguageDynamic.CombineText("BuildingTips_CurrentSwitch")+LanguageDynamic.CombineText("BuidingState_Running");
            }

            if (building.isShutdown)
            {
                Dwalf_CurrentSwitch.text = LanguageDynamic.CombineText("BuildingTips_CurrentSwitch")+ LanguageDynamic.CombineText("BuidingState_Shutdown");
            }

            if (building.isOverdrive)
            {
                Dwalf_CurrentSwitch.text = LanguageDynamic.CombineText("BuildingTips_CurrentSwitch")+ LanguageDynamic.CombineText("BuidingState_Overdrive");
            }
        }
        else
        {
            Dwalf_CurrentSwitch.gameObject.SetActive(false);
        }

        if (building.race == 3 && building.canSwitch)
        {
            Dwalf_CurrentInputCost.gameObject.SetActive(true);
            string resourceIcon = building.GetInputCostIcon();
            Dwalf_CurrentInputCost.text = LanguageDynamic.CombineText("BuildingTips_Input") + building.currentInputCost.ToString() + resourceIcon;

            // The bonus is a fraction turned into a rounded percentage with a floor of -100. For
            // example, -0.25 gives (-25%), 0.1 gives (+10%) and -1.5 clamps to (-100%). A non-zero
            // bonus that rounds to 0, such as 0.004, adds no suffix because neither branch
            // matches.
            if (building.inputCostTotalBonus != 0f)
            {
                float inputCostBonus = Mathf.RoundToInt(100f * building.inputCostTotalBonus);

                if (inputCostBonus < -100)
                {
                    inputCostBonus = -100f;
                }

                if (inputCostBonus < 0)
                {
                    Dwalf_CurrentInputCost.text += "(" + inputCostBonus.ToString() + "%" + ")";
                }
                else if (inputCostBonus >= 1)
                {
                    Dwalf_CurrentInputCost.text += "(" + "+" + inputCostBonus.ToString() + "%" + ")";
                }

            }

        }
        else
        {
            Dwalf_CurrentInputCost.gameObject.SetActive(false);
        }

        //越界停止执行
        if (unit == null)
        {
            buildingHP.gameObject.SetActive(false);
            buildingArmor.gameObject.SetActive(false);
            buildingAtk.gameObject.SetActive(false);
            buildingAtkRange.gameObject.SetActive(false) ;
            buildingAtkSpeed.gameObject.SetActive(false);
            return;
        }

        // 设置HP文本
        buildingHP.text = LanguageDynamic.CombineText("BuildingTips_HP") + string.Format("{0}/{1}",unit.currentHP,unit.maxHP);

        // 设置护甲文本
        if (unit.armour == 0)
        {
            // Zero armour hides the line rather than printing 0.
            buildingArmor.gameObject.SetActive(false);
        }
        else
        {
            buildingArmor.gameObject.SetActive(true);
            buildingArmor.text = LanguageDynamic.CombineText("UnitTips_Armor") + string.Format("{0}", unit.armour);
        }

        // 设置攻击信息
        if (unit.currentAtk == 0)
        {
            buildingAtk.gameObject.SetActive(false);
            buildingAtkRange.gameObject.SetActive(false);
            buildingAtkSpeed.gameObject.SetActive(false);
        }
        else
        {
            buildingAtk.gameObject.SetActive(true);
            buildingAtkRange.gameObject.SetActive(true);
            buildingAtkSpeed.gameObject.SetActive(true);

            buildingAtk.text = LanguageDynamic.CombineText("UnitTips_ATK") + string.Format("{0}", unit.currentAtk)+ (unit.antiArmour ? LanguageDynamic.CombineText("UnitTips_AntiArmor") : "");

            buildingAtkRange.text = LanguageDynamic.CombineText("UnitTips_AtkRange") + unit.attackRange.ToString();

            buildingAtkSpeed.text = LanguageDynamic.CombineText("UnitTips_AtkSpeed") + string.Format("{0:F1}", (1 / unit.attackCooldown));
        }

        RectTransform parentRect = buildingName.gameObject.GetComponentInParent<RectTransform>();
        if (parentRect != null)
        {
            parentRect.gameObject.SetActive(false);
            parentRect.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Sets the speed and time lines from produceTime before the type flags are applied. Speed is
    /// 100/produceTime printed without a format, so produceTime 4 gives 25 and 3 gives a long
    /// decimal; time uses 0.##, so 2.5 gives 2.5s.
    /// </summary>
    public void UpdateMineInfo(Mine mine)
    {
        mineProduceSpeed.text = LanguageDynamic.CombineText("BuildingTips_ProduceSpeed") + string.Format("{0}",(100f/mine.produceTime));

        mineProduceTime.text = LanguageDynamic.CombineText("BuildingTips_ProduceTime") + mine.produceTime.ToString("0.##") + "s";

        // Flags are applied in order, and later matches overwrite the name and description.
        if (mine.isMine)
        {
            mineProduction.gameObject.SetActive(true);
            mineName.text = LanguageDynamic.CombineText("Mine_Name");
            mineProduction.text = LanguageDynamic.CombineText("BuildingTips_Production") + mine.produceGold.ToString() +"<sprite=0>";

            mineSpecial.text = LanguageDynamic.CombineText("Mine_Desc");
        }

        if (mine.isSpring)
        {
            mineProduction.gameObject.SetActive(true);
            mineName.text = LanguageDynamic.CombineText("Mine_Name_2");
            mineProduction.text = LanguageDynamic.CombineText("BuildingTips_Production") + LanguageDynamic.CombineText("Mine_Production_2");

            mineSpecial.text = LanguageDynamic.CombineText("Mine_Desc_2");
        }

        // Market and dragon hide the production line and put the production label at the start of
        // the description text instead.
        if (mine.isMarket)
        {
            mineName.text = LanguageDynamic.CombineText("Mine_Name_3");

            mineSpecial.text = LanguageDynamic.CombineText("BuildingTips_Production") + LanguageDynamic.CombineText("Mine_Desc_3");
            mineProduction.gameObject.SetActive(false);
        }
        if(mine.isDragon)
        {
            mineName.text = LanguageDynamic.CombineText("Mine_Name_4");
            mineProduction.gameObject.SetActive(false);

            mineSpecial.text = LanguageDynamic.CombineText("BuildingTips_Production") + LanguageDynamic.CombineText("Mine_Desc_4");
        }
        if (mine.isCrystal)
        {
            mineProduction.gameObject.SetActive(true);
            mineName.text = LanguageDynamic.CombineText("Mine_Name_5");

            mineProduction.text = LanguageDynamic.CombineText("BuildingTips_Production") + LanguageDynamic.CombineText("Mine_Production_5");

            mineSpecial.text = LanguageDynamic.CombineText("Mine_Desc_5");
        }

        RectTransform parentRect = buildingName.gameObject.GetComponentInParent<RectTransform>();
        if (parentRect != null)
        {
            parentRect.gameObject.SetActive(false);
            parentRect.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Called from Update whenever the pointer is over UI or the point test finds nothing;
    /// closeAllTips hides the same four panels in the same way.
    /// </summary>
    public void closeSceneTips()
    {
        unitTips?.SetActive(false);
        buildingTips?.SetActive(false);
        mineTips?.SetActive(false);
        portalTip?.SetActive(false);
    }

    public void closeAllTips()
    {
        unitTips?.SetActive(false);
        buildingTips?.SetActive(false);
        mineTips?.SetActive(false);
        portalTip?.SetActive(false);
    }


    // 鼠标是否在 UI 界面上
    private bool IsPointerOverUIElement()
    {
        return EventSystem.current.IsPointerOverGameObject();
    }

}

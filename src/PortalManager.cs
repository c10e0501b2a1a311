using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The demon (race 2) portal. It runs a cycle of requireTime seconds, kept in currentProgress
/// from 0 to 1. The first half is the surge phase and the second half the sacrifice phase; the
/// cell markers show which buildings take part in the coming step. When the surge phase ends,
/// every building surges once; when the sacrifice phase ends, every building sacrifices once, the
/// units queued by those sacrifices come out of the portal, and the cycle starts again. Both steps
/// go through the buildings column by column from the left (CellManager.SortCells_Demon), so souls
/// siphoned to the right are passed on along the row in the same step.
/// </summary>
public class PortalManager : MonoBehaviour
{
    public static PortalManager instance { get; private set; }

    public Transform portalPosition;
    public Slider progressBar_2;
    public TextMeshProUGUI timeText;
    public Demon_SiphonSoul siphonSoulPrefab;

    /// <summary>
    /// Length of one cycle in seconds. Relics and commanders change it and keep it at 10 or more.
    /// </summary>
    public float requireTime = 20f;

    [HideInInspector]
    public float currentProgress;

    // Portal bonuses read by Unit.SetAttributeBonus for race 2 units, as fractions of base stats.
    [HideInInspector] public float ATKBonus;
    [HideInInspector] public float HPBonus;
    [HideInInspector] public float ATKBonus_Flying;
    [HideInInspector] public float HPBonus_Ground;

    /// <summary>
    /// Units queued by sacrifices, sent through the portal at the end of the cycle.
    /// </summary>
    [SerializeField]
    private List<SummonUnitInfo> summonUnitInfos = new List<SummonUnitInfo>();

    private bool raceChecked;
    private bool isDemonCommander;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        CheckDemonCommander();
    }

    void Update()
    {
        // Like PartsManager for race 3, the portal only runs for a race 2 commander.
        if (!CheckDemonCommander())
        {
            return;
        }

        float lastProgress = currentProgress;
        // Scaled time, so the cycle stops while the game is paused. The floor only guards against
        // a division by zero.
        currentProgress += Time.deltaTime / Mathf.Max(requireTime, 0.1f);

        if (lastProgress < 0.5f && currentProgress >= 0.5f)
        {
            AllBuildingsSurge();
            // The markers switch from surge to sacrifice.
            CellManager.Instance.RefreshAllCellCollor();
        }

        if (currentProgress >= 1f)
        {
            AllBuildingsSacrifice();
            SendUnits();
            // Overshoot within the frame is dropped, as in Building.EnableUpdate.
            currentProgress = 0f;
            CellManager.Instance.RefreshAllCellCollor();
        }

        progressBar_2.maxValue = 1f;
        progressBar_2.value = currentProgress;
        UpdateTimeText();
    }

    /// <summary>
    /// The commander is known only after CommanderManager.Start, so this is checked again until
    /// it is. Other races hide the portal, its bar and its time text.
    /// </summary>
    private bool CheckDemonCommander()
    {
        if (!raceChecked)
        {
            if (CommanderManager.instance == null || CommanderManager.instance.currentCommander == null)
            {
                return false;
            }
            raceChecked = true;
            isDemonCommander = CommanderManager.instance.currentCommander.race == 2;

            if (isDemonCommander)
            {
                UpdateTimeText();
            }
            else
            {
                if (progressBar_2 != null) progressBar_2.gameObject.SetActive(false);
                if (timeText != null) timeText.gameObject.SetActive(false);
                if (portalPosition != null) portalPosition.gameObject.SetActive(false);
            }
        }
        return isDemonCommander;
    }

    public void AddUnitInfo(Unit unitPrefab, Vector3 pos)
    {
        SummonUnitInfo info = new SummonUnitInfo();
        info.unit = unitPrefab;
        info.position = pos;
        summonUnitInfos.Add(info);
    }

    /// <summary>
    /// Surges every building once, in portal order. Building.Surge does nothing for a building
    /// without canSurge.
    /// </summary>
    public void AllBuildingsSurge()
    {
        foreach (Building building in GetBuildingsInPortalOrder())
        {
            // A surge can remove another building, so each one is checked again.
            if (building != null && building.canSurge)
            {
                building.Surge();
            }
        }
    }

    /// <summary>
    /// Building.Sacrifice runs the building's own sacrifice for every building and only ties the
    /// effect to canSacrifice, so every building is called.
    /// </summary>
    private void AllBuildingsSacrifice()
    {
        foreach (Building building in GetBuildingsInPortalOrder())
        {
            if (building != null)
            {
                building.Sacrifice();
            }
        }
    }

    /// <summary>
    /// Placed, enabled buildings in the order of CellManager.SortCells_Demon: by column from the
    /// left, then by row.
    /// </summary>
    private List<Building> GetBuildingsInPortalOrder()
    {
        List<Building> result = new List<Building>();

        CellManager.Instance.SortCells_Demon();
        foreach (Cell cell in CellManager.Instance.sortedCellList_Demon)
        {
            Building building = cell.currentCellBuilding;
            if (building != null && building.buildingState == BuildingState.Enable && !result.Contains(building))
            {
                result.Add(building);
            }
        }

        return result;
    }

    /// <summary>
    /// Spawns every queued unit at the portal as an army unit, through UnitManager.SpawnArmyUnit
    /// (army limit, faction, bonuses and army list). A soul flies from each sacrificing building
    /// into the portal.
    /// </summary>
    private void SendUnits()
    {
        // The queue is emptied first, so a unit that queues more units while spawning waits for
        // the next cycle.
        List<SummonUnitInfo> infos = new List<SummonUnitInfo>(summonUnitInfos);
        summonUnitInfos.Clear();

        List<Vector3> effectPositions = new List<Vector3>();
        foreach (SummonUnitInfo info in infos)
        {
            if (info.unit == null)
            {
                continue;
            }

            if (!effectPositions.Contains(info.position))
            {
                effectPositions.Add(info.position);
                SpawnSiphonEffect(info.position, portalPosition.position);
            }

            // A small vertical spread, like Building.SpawnUnit, so the units do not stack.
            Vector3 spawnPosition = portalPosition.position + Vector3.up * Random.Range(-0.3f, 0.3f);
            UnitManager.instance.SpawnArmyUnit(info.unit, spawnPosition);
        }
    }

    /// <summary>
    /// Shows the seconds left in the cycle, rounded up. Changing requireTime keeps the progress
    /// fraction, so the remaining time scales with it.
    /// </summary>
    public void UpdateTimeText()
    {
        if (timeText == null)
        {
            return;
        }
        float remainingTime = requireTime * (1f - currentProgress);
        if (remainingTime < 0)
        {
            remainingTime = 0;
        }
        timeText.text = Mathf.CeilToInt(remainingTime).ToString() + "s";
    }

    public void SpawnSiphonEffect(Vector3 from, Vector3 to)
    {
        if (siphonSoulPrefab == null)
        {
            return;
        }
        Demon_SiphonSoul siphonSoul = Instantiate(siphonSoulPrefab, from, Quaternion.identity);
        siphonSoul.Initialize(from, to);
    }
}

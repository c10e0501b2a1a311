/*
 * Scene-level registry of placed buildings: keeps buildingList paired with UnitManager's combined
 * unit list, refreshes each building's speed, production and input cost once per real second, and
 * tracks a capped set of overdriven buildings shown as count over maximum. When the cap is
 * reached, adding another switches the earliest entry back to running before the new one is
 * appended. It also triggers a one-off production on random producing buildings and counts
 * distinct building kinds by nameKey.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BuildingManager : MonoBehaviour
{
    public static BuildingManager instance;

    public List<Building> buildingList;

    public List<Building> OverdriveBuildings = new List<Building>();

    public GameObject produceEffect;
    public GameObject sacrificeEffect;
    public GameObject surgeEffect;

    /// <summary>
    /// Seconds of unscaled time between full refreshes.
    /// </summary>
    float allRefreshTime = 1f;

    private UnitManager unitManager;

    public Unit luggage;

    public LuggageManager luggageManager;

    public PortalManager portalManager;

    private float allRefreshTimer;

    public bool canMove = true;
    public int MaxOverdriveBuildings = 0;
    public TextMeshProUGUI overdriveText;

    [HideInInspector] public int explodeRate;
    public GameObject explodeEffect;
    public AudioClip explodeSound;

    public AudioClip overdriveSound;
    public AudioClip RunningSound;
    public AudioClip shutDownSound;

    /// <summary>
    /// Counts down with scaled time every frame and is not clamped at zero.
    /// </summary>
    public float allBuildingInvincibleTime = 0; //全员无敌（结算时用）

    [HideInInspector] public bool hasUsedEconomyBuildings = false;
        

    private void Awake()
    {
        instance = this;

        // Read in Awake, so UnitManager's own Awake must already have set its instance or the list
        // calls below will throw.
        unitManager = UnitManager.instance;
    }

    // Start is called before the first frame update
    void Start()
    {
        UpdateOverdriveText();
    }

    // Update is called once per frame
    void Update()
    {
        // The refresh timer uses unscaled time and keeps running while paused; the invincibility
        // timer uses scaled time and halts.
        allRefreshTimer += Time.unscaledDeltaTime;

        allBuildingInvincibleTime -= Time.deltaTime;

        if (allRefreshTimer > allRefreshTime)
        {
            // Resetting to 0 drops the overshoot, e.g. a tick at 1.02 s schedules the next one a
            // full second later.
            allRefreshTimer = 0;
            AllRefresh();
        }
    }

    //建筑添加到列表中
    public void AddToBuildingList(Building building)
    {
        buildingList.Add(building);
        // Both lists must change together; the Unit is taken from the building's own GameObject.
        unitManager.allUnitListIncludingBuildings.Add(building.gameObject.GetComponent<Unit>());
    }

    //建筑从列表消失
    public void RemoveFromBuildingList(Building building)
    {
        buildingList.Remove(building);
        unitManager.allUnitListIncludingBuildings.Remove(building.gameObject.GetComponent<Unit>());
    }

    //建筑都刷新一遍
    public void AllRefresh()
    {
        //刷新格子上限
        CellManager.Instance.CalculateCellCount();

        foreach (var building in buildingList)
        {
            building.RefreshProduceSpeed();

            //刷新每个建筑的产出
            building.RefreshProduction();

            building.RefreshInputCost();
        }
    }

    //随机一个建筑产出
    public void RandomBuildingProduce(int number)
    {
        // The count check uses all buildings while the draw uses only producing ones, e.g. 5
        // buildings, 2 producing and number 3 makes those 2 produce.
        if (buildingList.Count >= number)
        {
            List<Building> producingBuildings = new List<Building>();



            foreach (var building in buildingList)
            {
                if (building.realProduceSpeed > 0)
                {
                    producingBuildings.Add(building);
                }


            }

            // With no producing building nothing happens and nothing is logged.
            if (producingBuildings.Count <= 0)
            {

                return;
            }
            List<Building> selectedItems = new List<Building>();

            for (int i = 0; i < number && producingBuildings.Count > 0; i++)
            {
                int randomIndex = UnityEngine.Random.Range(0, producingBuildings.Count);
                Building temp = producingBuildings[randomIndex];
                // Drawing without replacement picks each building at most once per call.
                producingBuildings.RemoveAt(randomIndex); // 确保不会重复选择相同的元素
                selectedItems.Add(temp);
            }

            foreach (var building in selectedItems)
            {
                building.Produce();
            }
        }
        else
        {
            Debug.Log("无可用建筑");
        }
    }

    //计算不同的建筑数量
    public int CalculateDifferentBuildingCount()
    {
        // Buildings sharing a nameKey count once, e.g. three of one kind plus one of another gives
        // 2.
        HashSet<string> distinctNameKeys = new HashSet<string>();

        foreach (var building in buildingList)
        {
            distinctNameKeys.Add(building.nameKey);
        }

        Debug.Log("不同建筑种类" + distinctNameKeys.Count);

        return distinctNameKeys.Count;
    }
    public void AddOverdriveBuilding(Building newOverdriveBuilding)
    {
        // 清理无效引用
        OverdriveBuildings.RemoveAll(building => building == null);

        // 如果建筑已经存在则直接返回
        if (OverdriveBuildings.Contains(newOverdriveBuilding))
            return;

        // 当未达到上限时直接添加
        if (OverdriveBuildings.Count < MaxOverdriveBuildings)
        {
            OverdriveBuildings.Add(newOverdriveBuilding);
        }
        else
        {
            // 挤出最早加入的建筑
            OverdriveBuildings[0].TurnToRunning();
            OverdriveBuildings.Add(newOverdriveBuilding);
        }

        UpdateOverdriveText();
    }

    public void RemoveOverdriveBuilding(Building building)
    {
        // 清理无效引用
        OverdriveBuildings.RemoveAll(a => a == null);

        if (OverdriveBuildings.Contains(building))
        {
            OverdriveBuildings.Remove(building);
        }

        UpdateOverdriveText();
    }

    public void UpdateOverdriveText()
    {
        // Shows, e.g., "2/3 " followed by the localized overdrive label.
        overdriveText.text = OverdriveBuildings.Count.ToString() + "/" + MaxOverdriveBuildings.ToString() + " " + LanguageDynamic.CombineText("Building_Overdrive");

        // The font is 26 when the count equals the cap and 40 otherwise.
        if (OverdriveBuildings.Count == MaxOverdriveBuildings)
        {
            overdriveText.fontSize = 26;
        }
        else
        {

            overdriveText.fontSize = 40;
        }
    }

    public void PlayOverdriveSound()
    {
        // Goes through PlayUISound, so the sound is skipped within the first second after a scene
        // reset and uses its own temporary source.
        AudioManager.Instance.PlayUISound(overdriveSound, 1, false);
    }

    public void PlayRunningSound()
    {
        AudioManager.Instance.PlayUISound(RunningSound, 1, false);
    }

    public void PlayShutdownSound()
    {
        AudioManager.Instance.PlayUISound(shutDownSound, 1, false);
    }
}

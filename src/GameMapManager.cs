/*
 * Sets up one of four map layouts by id. SetGameMap shows that map's background and grid, shows
 * its mine group and fills GameManager.mineList with its two mines, shows its enemy building
 * group, points GameManager's enemyBase and enemyTower at its objects, and registers them with
 * UnitManager. It then copies HP and ATK from the chosen stage onto those buildings, records the
 * map id on AudioManager and starts the background music. Stats must be set after the buildings
 * because they read the references that SetEnemyBuildings writes.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameMapManager : MonoBehaviour
{
    public GameManager gameManager;
    public StageManager stageManager;


    public GameObject gridGroup_1;
    public GameObject gridGroup_2;
    public GameObject gridGroup_3;
    public GameObject gridGroup_4;
    public GameObject backGroundGroup_1;
    public GameObject backGroundGroup_2;
    public GameObject backGroundGroup_3;
    public GameObject backGroundGroup_4;

    //资源点
    public GameObject mineGroup_1;
    public Mine mine1_1;
    public Mine mine1_2;
    public GameObject mineGroup_2;
    public Mine mine2_1;
    public Mine mine2_2;
    public GameObject mineGroup_3;
    public Mine mine3_1;
    public Mine mine3_2;
    public GameObject mineGroup_4;
    public Mine mine4_1;
    public Mine mine4_2;

    //敌方防御塔
    public GameObject enemyBuildingGroup_1;
    public GameObject enemyBuildingGroup_2;
    public GameObject enemyBuildingGroup_3;
    public GameObject enemyBuildingGroup_4;

    public Unit enemyBase_1;
    public Unit enemyBase_2;
    public Unit enemyBase_3;
    public Unit enemyBase_4;

    /// <summary>
    /// Each map's list needs at least four towers, since SetEnemyBuildingStats indexes 0 to 3.
    /// </summary>
    public List<Unit> enemyTowerList_1;
    public List<Unit> enemyTowerList_2;
    public List<Unit> enemyTowerList_3;
    public List<Unit> enemyTowerList_4;




    /// <summary>
    /// SetEnemyBuildings must run before SetEnemyBuildingStats, which reads the base and towers it
    /// assigns to GameManager.
    /// </summary>
    public void SetGameMap(int mapID)
    {
        SetBackGroud(mapID);
        SetEnemyBuildings(mapID);
        SetEnemyBuildingStats();

        AudioManager.Instance.currentSceneMap = mapID;
        AudioManager.Instance.StartBGM();


    }


    /// <summary>
    /// Hides all four backgrounds and grids, then shows the pair for mapID; an id outside 1–4
    /// leaves them all hidden.
    /// </summary>
    public void SetBackGroud(int mapID)
    {
        backGroundGroup_1.SetActive(false);
        backGroundGroup_2.SetActive(false);
        backGroundGroup_3.SetActive(false);
        backGroundGroup_4.SetActive(false);
        gridGroup_1.SetActive(false);
        gridGroup_2.SetActive(false);
        gridGroup_3.SetActive(false);
        gridGroup_4.SetActive(false);

        if (mapID == 1)
        {
            backGroundGroup_1.SetActive(true);
            gridGroup_1.SetActive(true);
        }
        if (mapID == 2)
        {
            backGroundGroup_2.SetActive(true);
            gridGroup_2.SetActive(true);
        }
        if (mapID == 3)
        {
            backGroundGroup_3.SetActive(true);
            gridGroup_3.SetActive(true);
        }
        if (mapID == 4)
        {
            backGroundGroup_4.SetActive(true);
            gridGroup_4.SetActive(true);
        }

    }

    /// <summary>
    /// mineList is cleared and refilled with two mines only for ids 1–4; any other id hides every
    /// mine group and leaves the list as it was.
    /// </summary>
    public void SetEnemyBuildings(int mapID)
    {
        //消除资源点
        mineGroup_1.SetActive(false);
        mineGroup_2.SetActive(false);
        mineGroup_3.SetActive(false);
        mineGroup_4.SetActive(false);
        if (mapID == 1)
        {
            mineGroup_1.SetActive(true);
            gameManager.mineList.Clear();
            gameManager.mineList.Add(mine1_1);
            gameManager.mineList.Add(mine1_2);
        }
        if (mapID == 2)
        {
            mineGroup_2.SetActive(true);
            gameManager.mineList.Clear();
            gameManager.mineList.Add(mine2_1);
            gameManager.mineList.Add(mine2_2);
        }
        if (mapID == 3)
        {
            mineGroup_3.SetActive(true);
            gameManager.mineList.Clear();
            gameManager.mineList.Add(mine3_1);
            gameManager.mineList.Add(mine3_2);
        }
        if (mapID == 4)
        {
            mineGroup_4.SetActive(true);
            gameManager.mineList.Clear();
            gameManager.mineList.Add(mine4_1);
            gameManager.mineList.Add(mine4_2);
        }

        #region 敌方防御塔
        enemyBuildingGroup_1.SetActive(false);
        enemyBuildingGroup_2.SetActive(false);
        enemyBuildingGroup_3.SetActive(false);
        enemyBuildingGroup_4.SetActive(false);
        // The previous map's base and towers leave the unit list before this map's are added.
        UnitManager.instance.allUnitListIncludingBuildings.Remove(gameManager.enemyBase);
        // RemoveAll uses the tower list's Contains as its predicate, dropping every entry found in
        // the list GameManager held before this call.
        UnitManager.instance.allUnitListIncludingBuildings.RemoveAll(gameManager.enemyTower.Contains);
        if (mapID == 1)
        {
            enemyBuildingGroup_1.SetActive(true);
            gameManager.enemyBase = enemyBase_1;
            // The field points at the map's own list, which stays whole for a later call.
            gameManager.enemyTower = enemyTowerList_1;

            // Registers the base and towers as units.
            UnitManager.instance.allUnitListIncludingBuildings.Add(gameManager.enemyBase);
            UnitManager.instance.allUnitListIncludingBuildings.AddRange(gameManager.enemyTower);

        }
        if (mapID == 2)
        {
            enemyBuildingGroup_2.SetActive(true);
            gameManager.enemyBase = enemyBase_2;
            gameManager.enemyTower = enemyTowerList_2;

            UnitManager.instance.allUnitListIncludingBuildings.Add(gameManager.enemyBase);
            UnitManager.instance.allUnitListIncludingBuildings.AddRange(gameManager.enemyTower);
        }
        if (mapID == 3)
        {
            enemyBuildingGroup_3.SetActive(true);
            gameManager.enemyBase = enemyBase_3;
            gameManager.enemyTower = enemyTowerList_3;

            UnitManager.instance.allUnitListIncludingBuildings.Add(gameManager.enemyBase);
            UnitManager.instance.allUnitListIncludingBuildings.AddRange(gameManager.enemyTower);
        }
        if (mapID == 4)
        {
            enemyBuildingGroup_4.SetActive(true);
            gameManager.enemyBase = enemyBase_4;
            gameManager.enemyTower = enemyTowerList_4;

            UnitManager.instance.allUnitListIncludingBuildings.Add(gameManager.enemyBase);
            UnitManager.instance.allUnitListIncludingBuildings.AddRange(gameManager.enemyTower);
        }
        #endregion

    }

    /// <summary>
    /// Copies values by index, so tower 0 gets the enemyTower_1 values; towers past index 3 keep
    /// the values they already had.
    /// </summary>
    public void SetEnemyBuildingStats()
    {
        //TowerHP
        gameManager.enemyTower[0].SetHP(stageManager.currentChosenStage.enemyTower_1_HP);
        gameManager.enemyTower[1].SetHP(stageManager.currentChosenStage.enemyTower_2_HP);
        gameManager.enemyTower[2].SetHP(stageManager.currentChosenStage.enemyTower_3_HP);
        gameManager.enemyTower[3].SetHP(stageManager.currentChosenStage.enemyTower_4_HP);

        gameManager.enemyBase.SetHP(stageManager.currentChosenStage.enemyBase_HP);

        //TowerATK
        gameManager.enemyTower[0].SetAtkValue(stageManager.currentChosenStage.enemyTower_1_ATK);
        gameManager.enemyTower[1].SetAtkValue(stageManager.currentChosenStage.enemyTower_2_ATK);
        gameManager.enemyTower[2].SetAtkValue(stageManager.currentChosenStage.enemyTower_3_ATK);
        gameManager.enemyTower[3].SetAtkValue(stageManager.currentChosenStage.enemyTower_4_ATK);

        gameManager.enemyBase.SetAtkValue(stageManager.currentChosenStage.enemyBase_ATK);
    }
}

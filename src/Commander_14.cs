/*
 * A commander whose skill sacrifices five random buildings standing above row 1 and opens five new
 * cells through CellManager. Buildings are first split by row, and the cast is refused with an
 * error sound unless enough high-row buildings exist. Five are then drawn without repeats and
 * killed, each marked with an effect, before the cells open and the skill is recorded as used.
 */
using System.Collections.Generic;
using UnityEngine;

public class Commander_14 : Commander
{
    public AudioClip skillSound;
    public GameObject effect;
    protected override void CommanderSpecialStart()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "GameScene") return;
    }

    protected override void CommanderSpecialUpdate()
    {
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {
    }

    protected override void CommanderSpecialSkill()
    {
        #region
        List<Building> highRowBuildings = new List<Building>();
        int lowRowCount = 0;
        foreach (Building building in BuildingManager.instance.buildingList)
        {
            // Buildings on rows 0 to 1 are only counted in lowRowCount. Only buildings above row 1 can be
            // sacrificed.
            if (building.currentCell.lineY <= 1)
            {
                lowRowCount++; continue;
            }
            if (building.currentCell.lineY > 1)
            {
                highRowBuildings.Add(building); continue;
            }
        }
        #endregion

        #region 灵活校验

        // 情况1：当前建筑列表数量不足5个 → 提示报错
        if (highRowBuildings.Count < 5)
        {
            // Returning here leaves every building untouched and does not call CommanderSkillUsed.
            AudioManager.Instance.PlayErrorSound();
            return;
        }

        // 情况2：当前建筑数量正好是5个且没有其他建筑 → 提示报错
        if (highRowBuildings.Count == 5 && lowRowCount == 0)
        {
            // This keeps at least one building standing: with exactly five high-row buildings and
            // none lower, all of them would be sacrificed.
            AudioManager.Instance.PlayErrorSound();
            return;
        }
        #endregion

        // 下面才是真正执行开启逻辑：备选=所有lineY>1格子

        List<Building> selected = new List<Building>();
        List<Building> availableBuilding = new List<Building>(highRowBuildings);

        // 随机挑5个出来
        for (int i = 0; i < 5 && availableBuilding.Count > 0; i++)
        {
            // Each pick is removed from the copy, so no building is drawn twice; e.g. from seven
            // candidates five distinct ones are chosen and two stay.
            int r = Random.Range(0, availableBuilding.Count);
            Building pickedBuilding = availableBuilding[r];
            selected.Add(pickedBuilding);
            availableBuilding.RemoveAt(r);
        }

        foreach (var item in selected)
        {
            // Damage equal to current HP brings each picked building's unit to zero.
            item.GetComponent<Unit>().TakeDamage(item.GetComponent<Unit>().currentHP, false,true);
            Instantiate(effect, item.transform.position, Quaternion.identity);
        }

        CellManager.Instance.OpenCells(5);

        AudioManager.Instance.PlayUISound(skillSound, 0.6f, true);
        CommanderManager.instance.CommanderSkillUsed();
    }
}

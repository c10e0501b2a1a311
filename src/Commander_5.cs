/*
 * The skill turns every open, empty cell into an army unit. For each such cell it spawns the
 * manager's ent unit and an effect at the cell position, then closes the cell.
 */
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Commander_5 : Commander
{
    public GameObject skillEffect;
    public AudioClip skillSound;
    protected override void CommanderSpecialStart()
    {
        if (SceneManager.GetActiveScene().name != "GameScene")
        {
            return;
        }
    }

    protected override void CommanderSpecialUpdate()
    {
        
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {

    }

    protected override void CommanderSpecialSkill()
    {
        foreach(var cell in CellManager.Instance.cells)
        {
            if(cell.isOpen && cell.currentCellBuilding == null)
            {
                UnitManager.instance.SpawnArmyUnit(UnitManager.instance.ent, cell.transform.position);
                Instantiate(skillEffect, cell.transform.position, Quaternion.identity);
                // Closing the cell excludes it from later uses, so a cell yields a unit only once
                // while it stays closed.
                cell.SetClose();
            }
        }
        AudioManager.Instance.PlayUISound(skillSound, 0.5f, true);
        CommanderManager.instance.CommanderSkillUsed();
    }
}

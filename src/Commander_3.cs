/*
 * In GameScene, starts the player at level 5. On skill use, it spawns a UI effect under a named
 * canvas child and plays the skill sound. It then has the commander manager record the use,
 * refresh the tips text and run this commander's skill routine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Commander_3 : Commander
{

    //特效
    public string canvasName; // Canvas 对象的名称
    public string targetChildName; // 目标子节点的名称
    public GameObject skillEffect; // 生成的预制体

    public AudioClip skillSound;
    protected override void CommanderSpecialStart()
    {
        if (SceneManager.GetActiveScene().name != "GameScene")
        {
            return;
        }
        // currentLevel is written directly, so UpdateLevelInfo must follow for the level display
        // to match.
        LevelManager.instance.currentLevel = 5;
        LevelManager.instance.UpdateLevelInfo();
    }

    protected override void CommanderSpecialUpdate()
    {
        
    }

    protected override void CommanderSpecialSkillTextUpdate()
    {

    }

    protected override void CommanderSpecialSkill()
    {
        // The effect is cosmetic. If the canvas or child is missing it only logs an error, and the
        // sound and manager calls still run.
        ShowSkillEffect();
        AudioManager.Instance.PlayUISound(skillSound, 1f, true);
        CommanderManager.instance.CommanderSkillUsed();
        CommanderManager.instance.UpdateSkillDescTipsText();
        CommanderManager.instance.Commander3_UseSkill();
    }

    private void ShowSkillEffect()
    {
        // 查找 Canvas 对象
        GameObject canvasObject = GameObject.Find(canvasName);
        if (canvasObject == null)
        {
            Debug.LogError("未找到Canvas对象: " + canvasName);
            return;
        }

        // 获取 Canvas 组件
        Canvas canvas = canvasObject.GetComponent<Canvas>();
        if (canvas == null)
        {
            Debug.LogError("Canvas对象上没有Canvas组件: " + canvasName);
            return;
        }

        // 在 Canvas 下查找目标子节点
        Transform target = canvas.transform.Find(targetChildName);

        if (target == null)
        {
            Debug.LogError("目标子节点未找到: " + targetChildName);
            return;
        }

        // skillEffect作为目标子节点的子节点生成
        GameObject newObject = Instantiate(skillEffect, target.position, target.rotation);
        // Parenting keeps the world transform, so scale, local position (235, 25) and rotation are
        // reset afterwards to place the effect relative to the child.
        newObject.transform.parent = target.transform;
        newObject.transform.localScale = new Vector3(1, 1, 1);
        newObject.transform.localPosition = new Vector3(235, 25, 0);
        newObject.transform.localRotation = Quaternion.identity;
    }
}

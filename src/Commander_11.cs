/*
 * A commander whose skill shows a UI effect, calls AllBuildingsSurge on the portal manager and
 * adds one to the portal's requireTime. Its start, update and text hooks do no further work.
 */
using UnityEngine;
using UnityEngine.UI;

public class Commander_11 : Commander
{
    public string canvasName; // Canvas的名称
    public string targetChildName; // 要找到坐标的子节点名称
    public GameObject skillEffect;
    public AudioClip skillSound;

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

        ShowSkillEffect();

        PortalManager.instance.AllBuildingsSurge();
        // The counter is raised first and the label is updated afterwards so the displayed time
        // matches, e.g. 10 becomes 11.
        PortalManager.instance.requireTime += 1;
        PortalManager.instance.UpdateTimeText();

        AudioManager.Instance.PlayUISound(skillSound, 1.0f, true);

        CommanderManager.instance.CommanderSkillUsed();
    }



    /// <summary>
    /// Looks up the named canvas and child on each call. If either is missing, or the object has no
    /// Canvas, it logs and returns; this skips only the effect, because the caller still goes on
    /// with the surge.
    /// </summary>
    private void ShowSkillEffect()
    {
        GameObject canvasObject = GameObject.Find(canvasName);

        if (canvasObject == null)
        {
            Debug.LogError("未找到Canvas对象: " + canvasName);
            return;
        }

        Canvas canvas = canvasObject.GetComponent<Canvas>();
        if (canvas == null)
        {
            Debug.LogError("Canvas对象上没有Canvas组件: " + canvasName);
            return;
        }

        Transform targetChild = canvas.transform.Find(targetChildName);

        if (targetChild == null)
        {
            Debug.LogError("目标子节点未找到: " + targetChildName);
            return;
        }

        GameObject newEffect = Instantiate(skillEffect, targetChild.position, targetChild.rotation);
        Debug.Log("生成特效");
        newEffect.transform.parent = targetChild.transform;
        // Scale and offset are set after reparenting, so they are in the child's local space:
        // enlarged 100 times and placed 117 units below its origin.
        newEffect.transform.localScale = new Vector3(100, 100, 1);
        newEffect.transform.localPosition = new Vector3(0, -117, 0);
        newEffect.transform.localRotation = Quaternion.identity;
    }





}

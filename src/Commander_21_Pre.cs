/*
 * On a left click that is not over UI, spends costParts parts to spawn unitPrefab as an army unit
 * at the preview's position, reports the skill as used and destroys itself. Without enough parts
 * it only plays the error sound and stays active.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Commander_21_Pre : MonoBehaviour
{
    public Unit unitPrefab;
    public int costParts;

    public AudioClip wrongSound;
    public AudioClip succesSound;
    void Start()
    {

    }



    private void Awake()
    {

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0)) // 检测左键点击
        {
            if (EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }



            // Equal amounts suffice, so with 5 parts and costParts set to 5 the spawn goes ahead.
            if(PartsManager.instance.currentPartsAmount >= costParts)
            {
                PartsManager.instance.SubParts(costParts, false);
                UnitManager.instance.SpawnArmyUnit(unitPrefab, transform.position);

                CommanderManager.instance.CommanderSkillUsed();
                AudioManager.Instance.PlayUISound(succesSound);
                Destroy(gameObject);

            }
            else{
                AudioManager.Instance.PlayErrorSound();
            }
        }
    }
}

/*
 * In Awake, takes its x and y scale from the current commander's Commander_27.currentScale, if
 * that component is present, and logs the result. In Start, it freezes each living, non-building
 * enemy found in its harm circle: animation and movement speed go to 0, AttackTimer is reset and
 * attackCooldown becomes 100000. It then plays the fly sound and lives for lifeTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Commander_27_FireBall_1 : MonoBehaviour
{
    public Collider2D harmCollider;

    public float lifeTime = 3f;
    private float lifeTimer;

    public AudioClip flyAudio;
    public AudioClip blastAudio;


    void Awake()
    {
        lifeTimer = 0f;
        // Only x and y take currentScale, and z keeps its prefab value.
        var loadedCommander = CommanderManager.instance.currentCommander.GetComponent<Commander_27>();
        if(loadedCommander != null)
        {
            var newScale = transform.localScale;
            newScale.x = loadedCommander.currentScale;
            newScale.y = loadedCommander.currentScale;
            transform.localScale = newScale;
            Debug.Log(transform.localScale);
        }
    }

    void Start()
    {
        var position = (Vector2)harmCollider.transform.position;
        var bounds = harmCollider.bounds;
        // The radius is half the world-bounds width of the harm collider, for example 1 for bounds
        // 2 units wide.
        Collider2D[] hits = Physics2D.OverlapCircleAll(position, bounds.extents.x);

        foreach(var hit in hits)
        {
            Unit unit = hit.GetComponent<Unit>();

            if(unit != null && unit.faction == Faction.Enemy && !unit.isBuilding && unit.currentHP > 0)
            {
                unit.animator.speed = 0f;
                unit.SetSpeed(0f);
                unit.AttackTimer = 0f;
                unit.attackCooldown = 100000f;
            }
        }

        PlayFlySound();
    }

    private void PlayFlySound()
    {
        if(flyAudio != null)
        {
            AudioManager.Instance.PlayUISound(flyAudio);
        }
    }



    void Update()
    {
        lifeTimer += Time.deltaTime;
        if (lifeTimer >= lifeTime)
        {
            Destroy(gameObject);
        }
    }
}

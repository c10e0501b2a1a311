/*
 * In Awake, takes its x and y scale from Commander_27.currentScale when the current commander has
 * that component. In Start, it deals damage to each living, non-building enemy found in its harm
 * circle through TakeDamage with the flags true, true, false. It then plays the fly sound and
 * destroys itself after lifeTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Commander_27_FireBall_2 : MonoBehaviour
{
    public Collider2D harmCollider;

    public float lifeTime = 3f;
    private float lifeTimer;
    public int damage;

    public AudioClip flyAudio;
    public AudioClip blastAudio;


    void Awake()
    {
        lifeTimer = 0f;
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
        // The radius is half the harm collider's world-bounds width.
        Collider2D[] hits = Physics2D.OverlapCircleAll(position, bounds.extents.x);

        foreach(var hit in hits)
        {
            Unit unit = hit.GetComponent<Unit>();

            // The currentHP > 0 check skips units already dead at Start, so they take no further
            // damage.
            if(unit != null && unit.faction == Faction.Enemy && !unit.isBuilding && unit.currentHP > 0)
            {
                unit.TakeDamage(damage, true, true, false);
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

/*
 * Destroys every skeleton warrior and skeleton archer inside the harm circle when it starts,
 * counting each kill. One second later, it asks UnitManager to summon a champion at its position
 * and passes the kill count. It removes itself at lifeTime, measured on the same timer as the
 * summon.
 */
using UnityEngine;

public class Commander_4_FireBall : MonoBehaviour
{
    public float lifeTime = 3f;
    /// <summary>
    /// Fixed at 1 second and private, so the summon delay cannot be tuned from the Inspector.
    /// </summary>
    private float summonTime = 1f;
    public Collider2D harmCollider;
    private float summonTimer;
    private bool hasSummoned;

    public AudioClip flyAudio; 
    public AudioClip blastAudio;

    /// <summary>
    /// Number of skeletons destroyed in Start; a collider with both skeleton components adds 2.
    /// </summary>
    int killCount;
    
    private void Awake()
    {
        if (CommanderManager.instance.currentCommander.GetComponent<Commander_2>() != null)
        {
            var loadedCommander = CommanderManager.instance.currentCommander.GetComponent<Commander_2>();
        }
    }

    void Start()
    {
        killCount = 0;
        summonTimer = 0f;

        Collider2D[] hitColliders =
            Physics2D.OverlapCircleAll(harmCollider.transform.position, harmCollider.bounds.extents.x);

        foreach (Collider2D hitCollider in hitColliders)
        {
            Commander_4_SkeletonWarrior skeletonWarrior = hitCollider.GetComponent<Commander_4_SkeletonWarrior>();
            if (skeletonWarrior)
            {
                // The damage dealt equals the skeleton's current HP, so a single hit is enough to
                // kill it.
                skeletonWarrior.TakeDamage(skeletonWarrior.currentHP, true, true, false);

                killCount++;
            }

            Commander_4_SkeletonArcher skeletonArcher = hitCollider.GetComponent<Commander_4_SkeletonArcher>();
            if (skeletonArcher)
            {
                skeletonArcher.TakeDamage(skeletonArcher.currentHP, true, true, false);

                killCount++;
            }
        }
        PlayFlySound();
    }

    void PlayFlySound()
    {
        if (flyAudio != null)
        {
            AudioManager.Instance.PlayUISound(flyAudio, 0.6f);
        }
    }
    
    void Update()
    {
        summonTimer += Time.deltaTime;

        // hasSummoned latches the call, so the champion is summoned once even though Update keeps
        // running until lifeTime.
        if (summonTimer >= summonTime && !hasSummoned)
        {
            // The champion is summoned even when killCount is 0; UnitManager receives the count
            // and decides what to do with it.
            UnitManager.instance.Commander4_SummonChampion(transform.position, killCount);
            hasSummoned = true;
        }

        if (summonTimer >= lifeTime)
        {
            Destroy(gameObject);
        }
    }
}

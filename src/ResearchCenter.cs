/*
 * Pays for parts with its own HP: each production cycle deals currentInputCost damage to its Unit
 * and adds parts. With relic 130, running short of HP shuts it down. While shut down, it regains
 * HP in one-second ticks and restarts once it is near full health.
 */
using UnityEngine;

public class ResearchCenter : Building
{
    Unit unitScript;
    public int produceParts;
    public float recoverHPPerSecond;
    /// <summary>
    /// Length of one regeneration tick during shutdown, in seconds.
    /// </summary>
    private float recoverTime = 1f;
    private float recoverTimer;
    protected override void BuildingSpecialAwake()
    {
        unitScript = gameObject.GetComponent<Unit>();
    }

    protected override void BuildingSpecialProduce()
    {
        // HP must exceed the cost; at exactly the cost, the cycle falls through to the relic
        // check.
        if (unitScript.currentHP > currentInputCost)
        {
            unitScript.TakeDamage(currentInputCost);
            PartsManager.instance.AddParts(produceParts);
            string produceText = $"<color=#28FFEF>+{produceParts.ToString()}<sprite=7></color>";
            ProduceNumberController.instance.SpawnProduceText(produceText, transform.position);
        }
        else if (relicManager.CheckRelicActive(130))
        {
            TurnToShutDown();
        }
    }

    protected override void BuildingSpecialUpdate()
    {
        if (isShutdown)
        {
            // Accumulates frame time. Each time it reaches recoverTime it resets to 0, dropping
            // any overshoot, and heals recoverHPPerSecond.
            recoverTimer += Time.deltaTime;
            if (recoverTimer >= recoverTime)
            {
                recoverTimer = 0;
                unitScript.currentHP += recoverHPPerSecond;
                if (unitScript.currentHP >= unitScript.maxHP)
                {
                    unitScript.currentHP = unitScript.maxHP;
                }
                else if (relicManager.CheckRelicActive(130) && unitScript.currentHP >= unitScript.maxHP * 0.9)
                {
                    TurnToRunning();
                }
                unitScript.UpdateHealthBar();
            }
        }
    }
}

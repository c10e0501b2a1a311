/*
 * A visual that flies from a start point to a target point in a fixed 0.7 seconds. It rises in an
 * arc when the points differ in x or z, then holds at the target until its 1.5-second lifetime
 * ends and it destroys itself. Initialize must be called to set the path. Time is counted
 * unscaled, so the flight is unaffected by changes to the game's time scale.
 */
using UnityEngine;
public class Demon_SiphonSoul : MonoBehaviour
{

    private float lifeTimer;

    private float lifeTime = 1.5f;

    [Header("Movement Settings")]
    // 飞行固定时间（秒）
    private float fixedDuration = 0.7f;
    // 触发接近距离
    private float triggerDistance = 0.01f;
    // 抛物线高度系数
    private float heightMultiplier = 0.1f;
    // 最小抛物线高度
    private float minArcHeight = 0.5f;
    // 最大抛物线高度
    private float maxArcHeight = 5f;


    private Vector3 startPosition;
    private Vector3 targetPosition;
    private float totalDistance;
    private float elapsedTime;
    private bool isInitialized = false;
    private bool hasTriggered = false;
    private float dynamicArcHeight;
    private bool shouldUseParabola;



    public void Initialize(Vector3 start, Vector3 target)
    {
        startPosition = start;
        targetPosition = target;
        transform.position = startPosition;

        totalDistance = Vector3.Distance(startPosition, targetPosition);
        // Only x and z differences turn on the arc, so a purely vertical path is a straight line.
        shouldUseParabola = !Mathf.Approximately(startPosition.x, targetPosition.x) ||
                          !Mathf.Approximately(startPosition.z, targetPosition.z);

        if (shouldUseParabola)
        {
            float flatDistance = Vector2.Distance(
                new Vector2(startPosition.x, startPosition.z),
                new Vector2(targetPosition.x, targetPosition.z));
            // Example: a flat distance of 20 gives an arc height of 2, while 3 gives 0.3, which is
            // raised to the 0.5 minimum.
            dynamicArcHeight = Mathf.Clamp(flatDistance * heightMultiplier, minArcHeight, maxArcHeight);

        }

        elapsedTime = 0f;
        isInitialized = true;
        hasTriggered = false;
    }

    void Update()
    {

        lifeTimer += Time.unscaledDeltaTime;

        if (lifeTimer >= lifeTime)
        {
            // The lifetime runs even before Initialize, so an instance that is never initialized
            // still removes itself.
            OnReachedTarget(); // 调用 Destroy
        }

        if (!isInitialized || totalDistance <= 0 || hasTriggered)
            return;

        elapsedTime += Time.unscaledDeltaTime;
        float t = Mathf.Clamp01(elapsedTime / fixedDuration);

        Vector3 newPosition = Vector3.Lerp(startPosition, targetPosition, t);

        if (shouldUseParabola)
        {
            float parabolaT = t * 2 - 1f;
            // 1 - (2t - 1)^2 is 0 at both ends and 1 at t 0.5, so the peak height is
            // dynamicArcHeight at mid-flight.
            float parabolaValue = 1 - Mathf.Pow(parabolaT, 2);
            newPosition.y += parabolaValue * dynamicArcHeight;
        }

        transform.position = newPosition;

        if (t >= 1.0f || Vector3.Distance(transform.position, targetPosition) <= triggerDistance)
        {
            transform.position = targetPosition;
            hasTriggered = true;
        }
    }

    private void OnReachedTarget()
    {
        // 销毁自身
        Destroy(gameObject);
    }
}

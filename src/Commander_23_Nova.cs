/*
 * An expanding ring that grows from the harm collider's starting radius at expansionSpeed per
 * second until lifeTime ends. Each non-building, non-melee unit of any faction whose collider it
 * enters has currentAtk raised by 1.
 */
using UnityEngine;
using DG.Tweening;

public class Commander_23_Nova : MonoBehaviour
{
    public CircleCollider2D harmCollider;
    public float lifeTime = 3f;
    public float expansionSpeed = 1f;

    private float timer;
    private float currentRadius;
    void Start()
    {
        timer = 0;
        currentRadius = harmCollider.radius;
    }

    // Update is called once per frame
    void Update()
    {

        timer += Time.deltaTime;
        currentRadius += expansionSpeed * Time.deltaTime;
        // Scale is set to the diameter, so a radius of 0.5 gives scale 1, and after one second at
        // speed 1 the scale reaches 3.
        transform.localScale = new Vector3(currentRadius * 2, currentRadius * 2, 1);
        if(timer >= lifeTime)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other){
        Unit unit = other.GetComponent<Unit>();
        if(unit != null && !unit.isBuilding && !unit.melee){
            unit.currentAtk ++;
        }
    }
}

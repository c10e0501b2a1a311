/*
 * A wall that slides along +x at moveSpeed units per second until lifeTime elapses. Each unit it
 * touches, of any faction, takes damage equal to its full current HP unless it is a building,
 * luggage or "UnitName_67". Each such hit adds one to CommanderManager.ashCount.
 */
using UnityEngine;

public class Commander_18_FireWall : MonoBehaviour
{
    public Collider2D harmCollider;
    public float lifeTime;
    public float moveSpeed;
    private float timer;

    public CommanderManager commanderManager;
    private int commanderID;
    void Awake()
    {
        commanderManager = CommanderManager.instance;
        // The ID is cached once in Awake, and the ash text is shown and refreshed only while it
        // equals 18.
        commanderID = commanderManager.currentCommander.id;
    }

    void Start()
    {
        timer = 0f;
    }

    void Update()
    {
        timer += Time.deltaTime;
        Vector3 pos = transform.position;
        pos.x += moveSpeed * Time.deltaTime;
        transform.position = pos;

        if (timer >= lifeTime)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other){
        Unit unit = other.GetComponent<Unit>();
        if(unit != null && !unit.isBuilding && !unit.isLuggage && unit.nameKey != "UnitName_67"){
            unit.TakeDamage(unit.currentHP, true, true, false);
            commanderManager.ashCount ++;
            if(commanderID == 18){
                commanderManager.ashText.gameObject.SetActive(true);
                commanderManager.UpdateAshText();
            }
        }
    }
}

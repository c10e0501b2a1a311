/*
 * An expanding ring that grows its radius by expansionSpeed per second, scales itself to match,
 * and destroys itself after lifeTime seconds. Each non-building unit of another faction that
 * enters its trigger takes atk damage.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class GoldNova : MonoBehaviour
{
	public float atk;

	public CircleCollider2D harmCollider;

	public float lifeTime = 3f;

	[HideInInspector]
	public float damage;

	public float expansionSpeed = 1f;

	private Faction faction = Faction.Army;

	private float timer;

	private float currentRadius;

	private void Start()
	{
		timer = 0f;
		currentRadius = harmCollider.radius;
	}

	private void Update()
	{
		timer += Time.deltaTime;
		currentRadius += expansionSpeed * Time.deltaTime;
		// The scale is twice the radius. A radius of 0.5 after 1 second at speed 1 gives a scale
		// of 3.
		base.transform.localScale = new Vector3(currentRadius * 2f, currentRadius * 2f, 1f);
		if (timer >= lifeTime)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		Unit unit = other.GetComponent<Unit>();
		if (unit != null && !unit.isBuilding && unit.faction != faction)
		{
			unit.TakeDamage(atk, isharm: true, isCrit: true, canProc: false);
		}
	}
}

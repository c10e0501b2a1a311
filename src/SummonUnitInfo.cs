/*
 * A serializable pair of a Unit and a Vector3 position, so Unity can store it in fields.
 */
using UnityEngine;

[System.Serializable]
public class SummonUnitInfo
{
    public Unit unit;
    public Vector3 position;
}

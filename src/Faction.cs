/// <summary>
/// Side of a unit or building. Army is the player's side and comes first, so it is the default of
/// a new Unit until SetFactionArmy or SetFactionEnemy is called.
/// </summary>
public enum Faction
{
    Army,
    Enemy
}

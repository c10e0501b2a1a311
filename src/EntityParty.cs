/// <summary>
/// Race numbers as Card compares them with Building.race: Enemy is race 1, the race with building
/// types, and Hero is race 3, the race with craft time and input cost.
/// </summary>
public enum EntityParty
{
    Enemy = 1,
    Hero = 3
}

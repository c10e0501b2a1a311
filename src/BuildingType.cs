/// <summary>
/// Building type numbers as stored in Building.buildingType. These are int constants rather than
/// an enum, so they can be passed straight to CheckBuildingType(int). Light, Stone, Rune and Cloak
/// are the labelled types (BuildingType_1, _2, _3 and _5); Factory and Monument name the two
/// other numbers up to 6, which have no label.
/// </summary>
public static class BuildingType
{
    public const int Light = 1;
    public const int Stone = 2;
    public const int Rune = 3;
    public const int Factory = 4;
    public const int Cloak = 5;
    public const int Monument = 6;
}

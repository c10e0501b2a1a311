/// <summary>
/// State of Building's state machine. Disable comes first, so a building starts disabled; only a
/// Disable to Enable change in TransitionToEnable registers the building and fires its entry
/// effects.
/// </summary>
public enum BuildingState
{
    Disable,
    Enable
}

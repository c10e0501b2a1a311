/// <summary>
/// Affordability state of a shop card: Ready while the player has the card's price, WaitingGold
/// while not. Card only recolours its price when the state changes.
/// </summary>
public enum CardState
{
    Ready,
    WaitingGold
}

/// <summary>
/// The discard pile.
/// </summary>
public class DeckAs : AbstractDeck
{
}

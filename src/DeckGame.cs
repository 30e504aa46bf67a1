/// <summary>
/// A pile of the board.
/// </summary>
public class DeckGame : AbstractDeck
{
}

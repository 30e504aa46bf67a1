/// <summary>
/// A draw pile: the stock, the shown card, the pile under it.
/// </summary>
public class DeckDraw : AbstractDeck
{
}

using System.Collections.Generic;

/// <summary>
/// A snapshot of the piles: a copy of each pile's cards, in layout order.
/// </summary>
public class GameState
{
    public List<List<CardScript>> decks = new List<List<CardScript>>();

    public GameState(AbstractRule rule)
    {
        foreach (var d in rule.decks)
        {
            decks.Add(new List<CardScript>(d.cards));
        }
    }
}

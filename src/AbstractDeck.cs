using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A pile of cards, the last one on top.
/// </summary>
public abstract class AbstractDeck : MonoBehaviour
{
    public List<CardScript> cards = new List<CardScript>();
    public int nb_start;

    /// <summary>
    /// Puts the card on top, at the pile's place. With show (in play) the card is also made active;
    /// without it (deal, load) the caller does the rest.
    /// </summary>
    public void AddCard(CardScript card, bool show = true)
    {
        cards.Add(card);
        card.deck = this;
        card.transform.SetParent(transform);
        card.transform.localPosition = Vector3.zero;
        if (show)
        {
            card.gameObject.SetActive(true);
        }
    }

    public void RemoveCard(CardScript card)
    {
        cards.Remove(card);
    }

    public CardScript GetLastCard()
    {
        return cards[cards.Count - 1];
    }

    public int GetIndexOfCard(CardScript card)
    {
        return cards.IndexOf(card);
    }
}

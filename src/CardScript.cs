using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CardScript : MonoBehaviour
{
    public enum eColor { Hearts, Diamonds, Clubs, Spades }

    /// <summary>
    /// 0 for the ace to 12 for the king.
    /// </summary>
    public int cardValue;
    public eColor cardColor;
    public bool showing;
    public bool free;
    public int depth;
    public int index;
    public AbstractDeck deck;
    public Image icnFront;

    public void RemoveFromDeck()
    {
        deck.RemoveCard(this);
    }

    /// <summary>
    /// The other active cards on the board whose rectangles overlap this one: what the colliders
    /// report.
    /// </summary>
    public List<CardScript> getColl()
    {
        var colls = new List<CardScript>();
        var size = GetComponent<RectTransform>().sizeDelta;
        foreach (var c in deck.transform.parent.GetComponentsInChildren<CardScript>())
        {
            var other = c.GetComponent<RectTransform>().sizeDelta;
            var d = c.transform.position - transform.position;
            if (c != this && Mathf.Abs(d.x) < (size.x + other.x) / 2 && Mathf.Abs(d.y) < (size.y + other.y) / 2)
            {
                colls.Add(c);
            }
        }
        return colls;
    }
}

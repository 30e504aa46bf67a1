using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A hint: the cards it points at.
/// </summary>
public class HintScript : MonoBehaviour
{
    public List<CardScript> cards;

    public void SetSelectableHint(List<CardScript> _cards)
    {
        cards = _cards;
    }
}

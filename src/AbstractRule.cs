using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of a solitaire rule: builds one pile per layout record, deals, and saves the position when
/// the game quits. The saved deck id of a card is the index of its pile in decks.
/// </summary>
public abstract class AbstractRule : MonoBehaviour
{
    public LayoutScript layout;
    public Transform gameBoard;
    public GameObject deckPrefab;
    public GameObject cardPrefab;
    // Every pile, in layout order.
    public List<AbstractDeck> decks = new List<AbstractDeck>();
    public List<DeckGame> gameDecks = new List<DeckGame>();
    public List<DeckDraw> drawDecks = new List<DeckDraw>();
    public List<DeckAs> asDecks = new List<DeckAs>();

    /// <summary>
    /// The game scene's start: a saved game is resumed, else a new one is dealt. Face-up cards are
    /// shown; face-down ones stay inactive until drawn.
    /// </summary>
    void Start()
    {
        GenerateBoard(deckPrefab, cardPrefab);
        if (Globals.Instance.loadSavedGame)
        {
            loadGame();
        }
        else
        {
            ParametricAssignation(Globals.eDifficulty.Normal);
        }
        foreach (var d in decks)
        {
            foreach (var c in d.cards)
            {
                c.gameObject.SetActive(c.showing);
            }
        }
    }

    void OnApplicationQuit()
    {
        var g = Globals.Instance;
        Record(g.cardStateDeck, g.cardStateColor, g.cardStateValue, g.cardStateShowing, g.cardStateIndexInDeck);
    }

    public virtual void GenerateBoard(GameObject deck, GameObject card)
    {
        foreach (var sld in layout.layoutDecks)
        {
            var go = Instantiate(deck);
            go.name = sld.dName;
            go.transform.SetParent(gameBoard);
            go.transform.localPosition = sld.pos;
            go.transform.localScale = Vector3.one;
            AbstractDeck d;
            if (sld.type == LayoutScript.DeckType.Game)
            {
                d = AddDeck(go, gameDecks);
            }
            else if (sld.type == LayoutScript.DeckType.As)
            {
                d = AddDeck(go, asDecks);
            }
            else
            {
                d = AddDeck(go, drawDecks);
            }
            d.nb_start = sld.startCount;
            decks.Add(d);
        }
    }

    private T AddDeck<T>(GameObject go, List<T> list) where T : AbstractDeck, new()
    {
        var d = go.AddComponent<T>();
        list.Add(d);
        return d;
    }

    /// <summary>
    /// Gives the dealt cards (board piles, then draw piles) the 52 value and colour pairs in a
    /// random order, and records the deal for restart.
    /// </summary>
    protected void RandomAssignation()
    {
        var cards = new List<CardScript>();
        foreach (var d in gameDecks)
        {
            cards.AddRange(d.cards);
        }
        foreach (var d in drawDecks)
        {
            cards.AddRange(d.cards);
        }
        var left = new List<int>();
        for (int i = 0; i < 52; i++)
        {
            left.Add(i);
        }
        var random = new System.Random();
        for (int i = 0; i < cards.Count; i++)
        {
            int pick = random.Next(left.Count);
            cards[i].cardValue = left[pick] % 13;
            cards[i].cardColor = (CardScript.eColor)(left[pick] / 13);
            left.RemoveAt(pick);
            cards[i].index = i;
            cards[i].name = cards[i].cardValue + " of " + cards[i].cardColor + " " + cards[i].deck.GetIndexOfCard(cards[i]);
        }
        var g = Globals.Instance;
        Record(g.cardInitialDeck, g.cardInitialColor, g.cardInitialValue, g.cardInitialShowing, g.cardInitialIndexInDeck);
    }

    private void Record(Globals.IntMap deck, Globals.IntMap color, Globals.IntMap value, Globals.BoolMap showing, Globals.IntMap indexInDeck)
    {
        int n = 0;
        for (int d = 0; d < decks.Count; d++)
        {
            foreach (var c in decks[d].cards)
            {
                string key = (n++).ToString();
                deck[key] = d;
                color[key] = (int)c.cardColor;
                value[key] = c.cardValue;
                showing[key] = c.showing;
                indexInDeck[key] = decks[d].GetIndexOfCard(c);
            }
        }
    }

    /// <summary>
    /// A hint that points at the stock: its top card, if it has one.
    /// </summary>
    public HintScript HintDraw()
    {
        GameObject go = new GameObject();
        go.name = "Hint draw";
        go.transform.SetParent(gameBoard);
        go.transform.position = drawDecks[0].transform.position;
        var hint = go.AddComponent<HintScript>();
        var cards = new List<CardScript>();
        if (drawDecks[0].cards.Count > 0)
        {
            cards.Add(drawDecks[0].GetLastCard());
        }
        hint.SetSelectableHint(cards);
        return hint;
    }

    public AbstractDeck GetDeckWithIndex(int i)
    {
        return decks[i];
    }

    /// <summary>
    /// A card is free when it is the top card of its pile.
    /// </summary>
    public void CheckFreeDeck()
    {
        foreach (var d in decks)
        {
            foreach (var c in d.cards)
            {
                c.free = d.GetIndexOfCard(c) == d.cards.Count - 1;
            }
        }
    }

    public abstract void ReorderCard();
    public abstract void ParametricAssignation(Globals.eDifficulty dif);
    public abstract bool MoveAutoCard(CardScript card);
    public abstract bool IsValideMove(CardScript card1, CardScript card2);
    public abstract void SendToAs(CardScript _cs, int i = 0);
    public abstract bool DrawCards();
    public abstract void ResetDraw();
    public abstract HintScript askOneHint();
    public abstract List<HintScript> ShowHints();
    protected abstract List<HintScript> testHint(AbstractDeck _d, bool testBehind, int n = 1);
    public abstract bool CheckWinState();
    public abstract void loadGame();
    public abstract GameState loadOriginalState();
    public abstract void DisplayColorHint();
}

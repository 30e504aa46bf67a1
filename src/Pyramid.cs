/*
 * Runs the Pyramid rule on top of AbstractRule: two cards whose values sum to 11 go together to
 * the first As deck, and a card of value 12 goes there alone. GenerateBoard deals inactive cards,
 * and MoveAutoCard handles taps with a one-card selection held in selectedCard. DrawCards turns
 * cards from drawDecks[0] to [1] to [2], and the hint methods search the same moves. A top card is
 * playable only when no card from its getColl list has a greater depth, and the game is won when
 * all game decks are empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pyramid : AbstractRule
{

    public GameObject ColorHintPrefab;
    /// <summary>
    /// First card of a pending pair, tinted cyan while selected; null when nothing is selected.
    /// </summary>
    private CardScript selectedCard;
    #region CoreFunction

    public override void GenerateBoard(GameObject deck, GameObject card)
    {
        // When resuming, the saved layout replaces the current one before it loads, and the loaded
        // layout is then stored back for a later resume.
        if (Globals.Instance.loadSavedGame)
        {
            Globals.Instance.layout = Globals.Instance.lastLayout.val;
        }
        layout.LoadLayout();
        Globals.Instance.lastLayout.val = Globals.Instance.layout;
        base.GenerateBoard(deck, card);

        foreach (var dd in drawDecks)
        {
            // Draw-deck cards start face down, and every new card is left inactive; card values
            // are not set here.
            for (int i = 0; i < dd.nb_start; i++)
            {
                var newCard = Instantiate(card);
                var cs = newCard.GetComponent<CardScript>();
                cs.showing = false;
                dd.AddCard(cs, false);
                cs.free = true;
                newCard.transform.localScale = Vector3.one;
                cs.gameObject.SetActive(false);
            }
        }

        foreach (var dg in gameDecks)
        {
            for (int i = 0; i < dg.nb_start; i++)
            {
                var newCard = Instantiate(card);
                var cs = newCard.GetComponent<CardScript>();
                // Only the last card dealt into a game deck starts face up, e.g. with nb_start 3
                // the cards at i = 0 and 1 stay hidden and i = 2 shows.
                cs.showing = i == dg.nb_start - 1;
                dg.AddCard(cs, false);
                newCard.transform.localScale = Vector3.one;
                cs.gameObject.SetActive(false);
                cs.free = true;
            }
        }
        StartCoroutine(WaitForReoder());
    }

    IEnumerator WaitForReoder()
    {
        yield return new WaitForSeconds(0.05f);
        ReorderCard();
    }

    /// <summary>
    /// Gives the first card of each non-empty game deck a depth equal to that deck's index in
    /// gameDecks, e.g. gameDecks[4] gets depth 4; DeckIsSelectable compares these depths.
    /// </summary>
    public override void ReorderCard()
    {
        for (int i = 0; i < gameDecks.Count; i++)
        {
            if (gameDecks[i].cards.Count > 0)
            {
                gameDecks[i].cards[0].depth = i;
            }
        }
    }

    public override void ParametricAssignation(Globals.eDifficulty dif)
    {
        RandomAssignation();
    }

    public override bool MoveAutoCard(CardScript card)
    {
        if (card.deck.GetType().Equals(typeof(DeckAs)))
        {
            return false;
        }
        // First tap: the deck must be unblocked. A value-12 card leaves at once for 150 points
        // from a game deck or 75 otherwise; any other card becomes the selection.
        if (selectedCard == null)
        {
            //check if special case
            if (!DeckIsSelectable(card.deck))
            {
                return false;
            }
            SoundEventManager.I.PlayMulti(AudioCollection.I.sfx_menu_clic);
            if (card.cardValue == 12)
            {
                InGameUIHandler.Instance.score += (card.deck.GetType().Equals(typeof(DeckGame))) ? 150 : 75;
                SendToAs(card);
                return true;
            }
            selectedCard = card;
            selectedCard.icnFront.color = Color.cyan;
            return true;
        }
        // A second tap on a blocked deck returns false and keeps the selection, which stays cyan.
        if (!DeckIsSelectable(card.deck))
        {
            return false;
        }

        selectedCard.icnFront.color = Color.white;

        //sound
        SoundEventManager.I.PlayMulti(AudioCollection.I.sfx_menu_clic);

        //end sound
        if (IsValideMove(card, selectedCard))
        {
            // Each card of a valid pair scores 100 from a game deck or 50 otherwise, so a pair
            // from two game decks gives 200.
            InGameUIHandler.Instance.score += (card.deck.GetType().Equals(typeof(DeckGame))) ? 100 : 50;
            InGameUIHandler.Instance.score += (selectedCard.deck.GetType().Equals(typeof(DeckGame))) ? 100 : 50;
            SendToAs(card);
            SendToAs(selectedCard);
            selectedCard = null;
            return true;
        }
        else
        {
            // Tapping the selected card again always lands here, since a card paired with itself
            // gives 2v + 1, which is odd and never 12.
            selectedCard = null;
            return false;
        }
    }

    /// <summary>
    /// A deck is blocked when any card returned by its top card's getColl has a greater depth than
    /// that top card.
    /// </summary>
    private bool DeckIsSelectable(AbstractDeck _d)
    {
        var couvertures = _d.GetLastCard().getColl();
        foreach (var c in couvertures)
        {
            if (c.depth > _d.GetLastCard().depth)
            {
                return false;
            }
        }
        return true;
    }

    //check if 2 card are good to move into the As deck
    public override bool IsValideMove(CardScript card1, CardScript card2)
    {
        // The values must sum to 11, e.g. 4 and 7 give 4 + 7 + 1 = 12.
        return card1.cardValue + card2.cardValue + 1 == 12;
    }

    /// <summary>
    /// Removes the card from its current deck and adds it to asDecks[i]; every call in this rule
    /// uses the default index 0.
    /// </summary>
    public override void SendToAs(CardScript _cs, int i = 0)
    {
        //set card state
        //add it to suitable AS deck
        _cs.RemoveFromDeck();
        asDecks[i].AddCard(_cs);
    }

    public override bool DrawCards()
    {
        //sound
        SoundEventManager.I.PlayMulti(AudioCollection.I.sfx_menu_clic);

        //end sound
        if (selectedCard)
        {
            // Drawing cancels any pending selection and restores its tint.
            selectedCard.icnFront.color = Color.white;
            selectedCard = null;
        }
        // With drawDecks[0] empty the turned cards are recycled instead of drawing, which costs
        // 100 points in ResetDraw.
        if (drawDecks[0].cards.Count == 0)
        {
            //fill when we can
            ResetDraw();
            return CheckWinState();
        }
        CardScript cs;
        // The card showing in drawDecks[1] moves on to drawDecks[2] before the next card from
        // drawDecks[0] is turned face up.
        if (drawDecks[1].cards.Count > 0)
        {
            cs = drawDecks[1].GetLastCard();
            cs.RemoveFromDeck();
            drawDecks[2].AddCard(cs);
        }

        cs = drawDecks[0].GetLastCard();
        cs.RemoveFromDeck();
        drawDecks[1].AddCard(cs);
        cs.showing = true;
        return CheckWinState();
    }

    /// <summary>
    /// Returns the shown card and then every card of drawDecks[2] to drawDecks[0] face down, taking
    /// 100 points. Cards leave drawDecks[2] from its last one, so if AddCard appends, a stock a, b,
    /// c drawn three times (a showing, drawDecks[2] holding c then b) rebuilds as a, b, c, its
    /// earlier order.
    /// </summary>
    public override void ResetDraw()
    {
        InGameUIHandler.Instance.score -= 100;
        CardScript cs;
        if (drawDecks[1].cards.Count > 0)
        {
            cs = drawDecks[1].GetLastCard();
            drawDecks[1].RemoveCard(cs);
            drawDecks[0].AddCard(cs);
            cs.showing = false;
        }
        while (drawDecks[2].cards.Count > 0)
        {
            cs = drawDecks[2].GetLastCard();
            drawDecks[2].RemoveCard(cs);
            drawDecks[0].AddCard(cs);cs.showing = false;
        }
    }

    /// <summary>
    /// Checks game decks whose top card is face up and unblocked, then draw decks with a face-up
    /// top card, and returns the first hint; with none it falls back to HintDraw.
    /// </summary>
    public override HintScript askOneHint()
    {
        foreach (var deck in gameDecks)
        {
            if (deck.cards.Count <= 0 || !deck.GetLastCard().showing || !DeckIsSelectable(deck))
            {
                continue;
            }
            var hints = testHint(deck, true);
            if (hints.Count > 0)
            {
                return hints[0];
            }
        }

        //check draw deck
        foreach (var deck in drawDecks)
        {
            if (deck.cards.Count <= 0 || !deck.GetLastCard().showing)
            {
                continue;
            }
            var hints = testHint(deck, false);
            if (hints.Count > 0)
            {
                return hints[0];
            }
        }

        return HintDraw();
    }

    public override List<HintScript> ShowHints()
    {
        // askOneHint already falls back to HintDraw, so the list holds that single hint.
        var hints = new List<HintScript>();

        //Deck1 : Check deck game + Show hints
        hints.Add(askOneHint());

        if (hints.Count == 0)
        {
            //Deck2: Check draw + Show Hint
            hints.Add(HintDraw());
        }

        return hints;
    }

    /// <summary>
    /// Matches the top card of _d against the top of each non-empty, unblocked game deck; with n
    /// equal to 1 the first hint found is returned at once, otherwise all are gathered.
    /// </summary>
    protected override List<HintScript> testHint(AbstractDeck _d, bool testBehind, int n = 1)
    {
        var l = new List<HintScript>();
        var cs = _d.GetLastCard();
        //check play on gameD
        foreach (DeckGame d in gameDecks)
        {
            if (d.cards.Count <= 0 || !DeckIsSelectable(d))
            {
                continue;
            }
            // A value-12 card hints alone, but only once the loop reaches a playable game deck; l
            // is cleared first so this single-card hint replaces any pairs found.
            if (cs.cardValue == 12)
            {
                l.Clear();
                // Each hint is a new GameObject under gameBoard placed on the source card, whose
                // HintScript receives the cards to highlight.
                GameObject go = new GameObject();
                go.name = "Hint deck";
                go.transform.SetParent(gameBoard);
                go.transform.localScale = Vector3.one;
                go.transform.position = cs.transform.position;
                List<CardScript> cards = new List<CardScript> { cs};
                var hint = go.AddComponent<HintScript>();
                hint.SetSelectableHint(cards);
                l.Add(hint);
                if (n == 1)
                {
                    return l;
                }
            }

            // When _d is itself a game deck its own top card is tested too, but it never pairs
            // with itself because 2v + 1 is odd.
            if (IsValideMove(cs, d.GetLastCard()))
            {
                GameObject go = new GameObject();
                go.name = "Hint deck";
                go.transform.SetParent(gameBoard);
                go.transform.localScale = Vector3.one;
                go.transform.position = cs.transform.position;
                List<CardScript> cards = new List<CardScript> { cs, d.GetLastCard() };
                var hint = go.AddComponent<HintScript>();
                hint.SetSelectableHint(cards);
                l.Add(hint);
                if (n == 1)
                {
                    return l;
                }
            }
        }

        return l;
    }

    public override bool CheckWinState()
    {
        // Only game decks count; cards left in the draw decks don't prevent a win.
        foreach (DeckGame dg in gameDecks)
        {
            if (dg.cards.Count > 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Rebuilds a saved game by reusing the card objects now in the game and draw decks: card i, in
    /// gathering order, takes deck, color, value, face and position from the cardState dictionaries
    /// under key i.ToString(). At least 52 cards must be gathered, and As-deck cards are not
    /// included.
    /// </summary>
    public override void loadGame()
    {
        //load state from memory
        //get all cards
        List<CardScript> allCards = new List<CardScript>();
        foreach (var deck in gameDecks)
        {
            foreach (var c in deck.cards)
            {
                allCards.Add(c);
            }
        }

        foreach (var deck in drawDecks)
        {
            foreach (var c in deck.cards)
            {
                allCards.Add(c);
            }
        }

        //remove card
        foreach (var deck in drawDecks)
        {
            deck.cards.Clear();
        }
        foreach (var deck in gameDecks)
        {
            deck.cards.Clear();
        }

        //group by deck & sort by index
        Dictionary<int, List<CardScript>> cardsInCurrentDeck = new Dictionary<int, List<CardScript>>();
        // Groups cards by saved deck index; every key from 0 to 51 must exist in each dictionary
        // read.
        for (int i = 0; i < 52; ++i)
        {
            if (cardsInCurrentDeck.ContainsKey(Globals.Instance.cardStateDeck[i.ToString()]))
            {
                cardsInCurrentDeck[Globals.Instance.cardStateDeck[i.ToString()]].Add(allCards[i]);
            }
            else
            {
                List<CardScript> c = new List<CardScript>();
                c.Add(allCards[i]);
                cardsInCurrentDeck.Add(Globals.Instance.cardStateDeck[i.ToString()], c);
            }
            allCards[i].deck = GetDeckWithIndex(Globals.Instance.cardStateDeck[i.ToString()]);
            allCards[i].cardColor = (CardScript.eColor)Globals.Instance.cardStateColor[i.ToString()];
            allCards[i].cardValue = Globals.Instance.cardStateValue[i.ToString()];
            allCards[i].showing = Globals.Instance.cardStateShowing[i.ToString()] == true;
            allCards[i].index = i;
            allCards[i].name = allCards[i].cardValue + " of "
                + allCards[i].cardColor + " " + Globals.Instance.cardStateIndexInDeck[i.ToString()];
            allCards[i].free = true;

        }

        foreach (var _pair in cardsInCurrentDeck)
        {
            // Sorting each group by saved position makes AddCard rebuild the deck in order, e.g.
            // saved positions 2, 0, 1 are added as 0, 1, 2.
            _pair.Value.Sort(delegate (CardScript x, CardScript y)
            {
                return Globals.Instance.cardStateIndexInDeck[x.index.ToString()].CompareTo(
                    Globals.Instance.cardStateIndexInDeck[y.index.ToString()]);
            });
            foreach (var _c in _pair.Value)
            {
                _c.deck.AddCard(_c, false);
            }
        }
        ReorderCard();
    }


    /// <summary>
    /// Same rebuild as loadGame but from the cardInitial dictionaries, with As-deck cards included,
    /// and it returns a GameState built from the restored rule.
    /// </summary>
    public override GameState loadOriginalState()
    {
        //load state from memory
        //get all cards
        List<CardScript> allCards = new List<CardScript>();
        foreach (var deck in gameDecks)
        {
            foreach (var c in deck.cards)
            {
                allCards.Add(c);
            }
        }

        foreach (var deck in drawDecks)
        {
            foreach (var c in deck.cards)
            {
                allCards.Add(c);
            }
        }
        foreach (var deck in asDecks)
        {
            foreach (var c in deck.cards)
            {
                allCards.Add(c);
            }
        }

        //remove card
        foreach (var deck in drawDecks)
        {
            deck.cards.Clear();
        }
        foreach (var deck in gameDecks)
        {
            deck.cards.Clear();
        }
        foreach (var deck in asDecks)
        {
            deck.cards.Clear();
        }

        //group by deck & sort by index
        Dictionary<int, List<CardScript>> cardsInCurrentDeck = new Dictionary<int, List<CardScript>>();
        for (int i = 0; i < 52; ++i)
        {
            if (cardsInCurrentDeck.ContainsKey(Globals.Instance.cardInitialDeck[i.ToString()]))
            {
                cardsInCurrentDeck[Globals.Instance.cardInitialDeck[i.ToString()]].Add(allCards[i]);
            }
            else
            {
                List<CardScript> c = new List<CardScript>();
                c.Add(allCards[i]);
                cardsInCurrentDeck.Add(Globals.Instance.cardInitialDeck[i.ToString()], c);
            }
            allCards[i].deck = GetDeckWithIndex(Globals.Instance.cardInitialDeck[i.ToString()]);
            allCards[i].cardColor = (CardScript.eColor)Globals.Instance.cardInitialColor[i.ToString()];
            allCards[i].cardValue = Globals.Instance.cardInitialValue[i.ToString()];
            // Game-deck cards come up face up whatever was saved.
            allCards[i].showing = Globals.Instance.cardInitialShowing[i.ToString()]
                || allCards[i].deck.GetType().Equals(typeof(DeckGame));
            allCards[i].index = i;
            allCards[i].name = allCards[i].cardValue + " of "
                + allCards[i].cardColor + " " + Globals.Instance.cardInitialIndexInDeck[i.ToString()];
            allCards[i].free = true;

        }

        foreach (var _pair in cardsInCurrentDeck)
        {
            _pair.Value.Sort(delegate (CardScript x, CardScript y)
            {
                return Globals.Instance.cardInitialIndexInDeck[x.index.ToString()].CompareTo(
                    Globals.Instance.cardInitialIndexInDeck[y.index.ToString()]);
            });

            foreach (var _c in _pair.Value)
            {
                _c.deck.AddCard(_c, false);
                if (_c.deck.GetType().Equals(typeof(DeckAs)))
                {
                    // As-deck cards get 13 depth slots per As deck, e.g. the third card (index 2)
                    // of asDecks[1] gets 2 + 13 = 15.
                    _c.depth = _c.deck.GetIndexOfCard(_c) + 13 * asDecks.IndexOf((DeckAs)_c.deck);
                }
            }
        }
        CheckFreeDeck();
        ReorderCard();

        return new GameState(this);
    }
    #endregion



    public override void DisplayColorHint()
    {
        // Replaces any existing color hint panel with a new one built from ColorHintPrefab and the
        // two given Vector2 values.
        InGameUIHandler.Instance.DestroyColorUI();
        InGameUIHandler.Instance.CreateColorUI(ColorHintPrefab, new Vector2(0.83f, 0.041f), new Vector2(0.975f, 0.57f));

        var parentuiLayout = GameObject.Find("layout_priorities");
    }

}

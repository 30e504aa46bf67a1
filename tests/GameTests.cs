using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    // A new game on layout 0, through the start's own scene.
    static Pyramid NewGame()
    {
        Engine.Reset();
        Scenes.CreateGlobals();
        return Scenes.LoadGame();
    }

    /// <summary>
    /// A pile's last card is its top, the one the player can reach.
    /// </summary>
    static CardScript Top(AbstractRule rule, int pile) => rule.decks[pile].GetLastCard();

    /// <summary>
    /// Piles are joined by '|' and cards by ','; each card is its value, colour and face-up flag,
    /// so a save or a restart can be checked against a whole deal at once.
    /// </summary>
    static string Piles(AbstractRule rule) =>
        string.Join("|", rule.decks.Select(d => string.Join(",", d.cards.Select(c => $"{c.cardValue}{c.cardColor}{c.showing}"))));

    [Fact]
    public void NewGameDealsThePyramidAndAFaceDownStock()
    {
        // A stale lastLayout of 3 must be overwritten with 0, the layout this game is played on.
        PlayerPrefs.SetInt("lastLayout", 3);
        var rule = NewGame();

        // Layout 0 is a 28-pile pyramid with one face-up card per pile; the other 24 of the 52
        // cards lie face down and inactive in the stock.
        Assert.Equal(28, rule.gameDecks.Count);
        Assert.All(rule.gameDecks, d => Assert.True(d.cards.Single().showing && d.cards[0].gameObject.activeSelf));
        Assert.Equal(24, rule.drawDecks[0].cards.Count);
        Assert.All(rule.drawDecks[0].cards, c => Assert.False(c.showing || c.gameObject.activeSelf));
        Assert.Equal(52, rule.decks.SelectMany(d => d.cards).Select(c => (c.cardValue, c.cardColor)).Distinct().Count());
        Assert.Equal(Enumerable.Range(0, 28), rule.gameDecks.Select(d => d.cards[0].depth));
        Assert.Equal(0, Globals.Instance.lastLayout.val);
    }

    [Fact]
    public void CardsPairToThirteenAndAKingGoesAlone()
    {
        // Piles 21 to 27 are the uncovered bottom row; their values are forced so the outcome does
        // not depend on the shuffle.
        var rule = NewGame();
        var sound = SoundEventManager.I.GetComponent<AudioSource>();
        CardScript five = Top(rule, 21), eight = Top(rule, 22), king = Top(rule, 23), ace = Top(rule, 24);
        five.cardValue = 4;
        eight.cardValue = 7;
        king.cardValue = 12;
        ace.cardValue = 0;

        // Pile 0 is the apex, covered by the rows below, so it cannot be played.
        Assert.False(rule.MoveAutoCard(Top(rule, 0)));
        // A card short of thirteen is selected and tinted cyan; a second card that does not
        // complete it (0 + 4 is not 11) clears the selection and the tint instead of pairing.
        Assert.True(rule.MoveAutoCard(five));
        Assert.Equal(Color.cyan, five.icnFront.color);
        Assert.False(rule.MoveAutoCard(ace));
        Assert.Equal(Color.white, five.icnFront.color);
        Assert.True(rule.MoveAutoCard(five));
        Assert.True(rule.MoveAutoCard(eight));
        Assert.True(rule.MoveAutoCard(king));

        // 350 is the board pair plus the board king; with the 150 and 75 of the drawn-card test,
        // these totals match 100 per paired board card and 150 per board king, with drawn cards at
        // half.
        Assert.Equal(350, InGameUIHandler.Instance.score);
        // The pair lands with its second-clicked card below the first, then the king on top.
        Assert.Equal(new[] { eight, five, king }, rule.asDecks[0].cards);
        Assert.Equal(5, sound.played.Count);
    }

    [Fact]
    public void ACoveredCardIsPlayableOnlyOnceBothCoversAreGone()
    {
        var rule = NewGame();
        CardScript covered = Top(rule, 15), left = Top(rule, 21), right = Top(rule, 22);
        // Pile 15 starts the sixth row and is covered by 21 and 22; all three are kings, so only
        // coverage can refuse a move.
        covered.cardValue = left.cardValue = right.cardValue = 12;

        Assert.False(rule.MoveAutoCard(covered));
        Assert.True(rule.MoveAutoCard(left));
        Assert.False(rule.MoveAutoCard(covered));
        Assert.True(rule.MoveAutoCard(right));
        Assert.True(rule.MoveAutoCard(covered));
    }

    [Fact]
    public void DrawCardsScoreHalfABoardCard()
    {
        var rule = NewGame();
        rule.DrawCards();
        var drawn = rule.drawDecks[1].GetLastCard();
        drawn.cardValue = 4;
        Top(rule, 21).cardValue = 7;
        rule.MoveAutoCard(drawn);
        rule.MoveAutoCard(Top(rule, 21));
        // 150 is a half-rate drawn card plus a full board card; the drawn king below adds 75, half
        // of a board king's 150.
        Assert.Equal(150, InGameUIHandler.Instance.score);

        rule.DrawCards();
        rule.drawDecks[1].GetLastCard().cardValue = 12;
        rule.MoveAutoCard(rule.drawDecks[1].GetLastCard());
        Assert.Equal(225, InGameUIHandler.Instance.score);
    }

    [Fact]
    public void TheStockDrawsAndRecyclesInItsFirstOrderForMinus100()
    {
        var rule = NewGame();
        // The stock's top is its last card, so reversing the list gives the order in which cards
        // come off.
        var first = rule.drawDecks[0].cards.AsEnumerable().Reverse().ToList();
        for (int i = 0; i < 24; i++)
        {
            rule.DrawCards();
            var shown = rule.drawDecks[1].GetLastCard();
            Assert.True(shown.showing && shown.gameObject.activeSelf);
            Assert.Same(first[i], shown);
        }
        // Only the newest drawn card stays on drawDecks[1]; the 23 drawn before it sit on
        // drawDecks[2].
        Assert.Equal(23, rule.drawDecks[2].cards.Count);

        // Drawing from the empty stock turns the drawn cards back into a face-down stock in their
        // first order and costs 100 points.
        rule.DrawCards();
        Assert.Equal(-100, InGameUIHandler.Instance.score);
        Assert.Empty(rule.drawDecks[1].cards);
        Assert.All(rule.drawDecks[0].cards, c => Assert.False(c.showing));
        Assert.Equal(first, rule.drawDecks[0].cards.AsEnumerable().Reverse());
    }

    [Fact]
    public void HintsAPairThenAKingThenTheStock()
    {
        var rule = NewGame();
        // Aces on the whole bottom row leave no pair or king there, so only piles 26 and 27 can
        // produce a hint.
        for (int p = 21; p < 28; p++)
        {
            Top(rule, p).cardValue = 0;
        }
        Top(rule, 26).cardValue = 4;
        Top(rule, 27).cardValue = 7;
        Assert.Equal(new[] { Top(rule, 26), Top(rule, 27) }, rule.ShowHints().Single().cards);

        // With the pair gone a lone king is hinted, and with neither the hint is the stock's top
        // card.
        Top(rule, 27).cardValue = 12;
        Assert.Equal(new[] { Top(rule, 27) }, rule.ShowHints().Single().cards);

        Top(rule, 27).cardValue = 0;
        Assert.Equal(new[] { rule.drawDecks[0].GetLastCard() }, rule.ShowHints().Single().cards);
    }

    [Fact]
    public void TheGameIsWonWhenTheBoardIsEmpty()
    {
        var rule = NewGame();
        // Every board card but the apex goes straight to the discard, regardless of coverage.
        foreach (var d in rule.gameDecks.Skip(1))
        {
            rule.SendToAs(d.GetLastCard());
        }
        Assert.False(rule.DrawCards());
        rule.SendToAs(Top(rule, 0));
        // Emptying the last board pile wins, whatever is left in the stock.
        Assert.True(rule.CheckWinState());

        // With no board card left, a drawn king is no hint: the stock is.
        rule.drawDecks[1].GetLastCard().cardValue = 12;
        Assert.Equal(new[] { rule.drawDecks[0].GetLastCard() }, rule.ShowHints().Single().cards);
    }

    [Fact]
    public void AQuitGameResumesWithItsPilesAndLayout()
    {
        var rule = NewGame();
        // Two draws and a discard give the save more to restore than the fresh deal.
        rule.DrawCards();
        rule.DrawCards();
        rule.SendToAs(Top(rule, 27));
        var saved = Piles(rule);
        Engine.Quit();

        Engine.Reset();
        var globals = Scenes.CreateGlobals();
        // Layout 5 is requested on purpose: the saved game's layout 0 must win over it.
        globals.layout = 5;
        globals.loadSavedGame = true;
        var resumed = Scenes.LoadGame();
        Assert.Equal(saved, Piles(resumed));
        Assert.Equal(0, globals.layout);
        // The resumed stock stays inactive and the apex stays blocked, so card state is rebuilt as
        // well as pile contents.
        Assert.False(resumed.drawDecks[0].GetLastCard().gameObject.activeSelf);
        Assert.False(resumed.MoveAutoCard(Top(resumed, 0)));
    }

    [Fact]
    public void RestartGivesBackTheFirstDeal()
    {
        var rule = NewGame();
        var dealt = Piles(rule);
        rule.DrawCards();
        rule.DrawCards();
        rule.SendToAs(Top(rule, 27));
        rule.SendToAs(rule.drawDecks[1].GetLastCard());

        // Every card returns to its dealt pile with its dealt face-up flag, and the apex is
        // blocked again.
        rule.loadOriginalState();
        Assert.Equal(dealt, Piles(rule));
        Assert.False(rule.MoveAutoCard(Top(rule, 0)));
    }

    [Fact]
    public void TheColourHintPanelIsMadeOnceWithItsAnchors()
    {
        var rule = NewGame();
        // A second call must not add a second panel: exactly one Image is under the UI handler,
        // with these anchors.
        rule.DisplayColorHint();
        rule.DisplayColorHint();

        var panel = InGameUIHandler.Instance.GetComponentsInChildren<Image>().Single().GetComponent<RectTransform>();
        Assert.Equal(new Vector2(0.83f, 0.041f), panel.anchorMin);
        Assert.Equal(new Vector2(0.975f, 0.57f), panel.anchorMax);
    }
}

using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LayoutTests
{
    [Fact]
    public void TheChooserMakesAButtonPerVignetteAndAClickStartsThatLayout()
    {
        Engine.Reset();
        var globals = Scenes.CreateGlobals();
        // A layout of 7 and a pending resume are set first so the click is seen to replace both.
        globals.layout = 7;
        globals.loadSavedGame = true;
        var menu = Scenes.LoadMenu();

        var buttons = menu.root.GetComponentsInChildren<LayoutButton>();
        Assert.Equal(globals.LayoutVign.Length, buttons.Length);
        // Buttons hang directly off the menu root at unit scale.
        Assert.All(buttons, b => Assert.True(b.transform.parent == menu.root && b.transform.localScale.Equals(Vector3.one)));
        Assert.Same(globals.LayoutVign[0], buttons[0].GetComponent<Image>().sprite);

        buttons[0].OnClick();
        Assert.Equal(0, globals.layout);
        Assert.False(globals.loadSavedGame);
        // The click leads to a full 52-card game, and the destroyed menu compares false, as Unity
        // objects do.
        Assert.Equal(52, Object.FindObjectOfType<Pyramid>().decks.Sum(d => d.cards.Count));
        Assert.False(menu);
    }

    // The layout editor's scene: 30 game piles, 3 draw piles, the discard pile.
    static (ListDeckCreator, LayoutScript) Editor()
    {
        Engine.Reset();
        Scenes.CreateGlobals();
        var go = new GameObject("Editor");
        var creator = go.AddComponent<ListDeckCreator>();
        creator.asDeck = new GameObject("As");
        creator.drawDecks = Enumerable.Range(0, 3).Select(i => new GameObject("Draw")).ToArray();
        // Thirty game piles are two more than layout 0 uses, so the spares can be checked as
        // switched off.
        creator.deckGames = Enumerable.Range(0, 30).Select(i => new GameObject("Game")).ToArray();
        go.AddComponent<CanvasScaler>();
        var layout = go.AddComponent<LayoutScript>();
        layout.layoutDecks = new List<strLayoutDeck>();
        return (creator, layout);
    }

    /// <summary>
    /// All record fields of each pile, so two loads compare as one string.
    /// </summary>
    static string Records(LayoutScript layout) =>
        string.Join("|", layout.layoutDecks.Select(d => $"{d.dName} {d.type} {d.pos.x} {d.pos.y} {d.startCount} {d.maxCount} {d.interact} {d.hideBase}"));

    [Fact]
    public void LoadingALayoutPlacesTheScenePiles()
    {
        var (creator, layout) = Editor();
        layout.LoadLayout(0);

        // 32 records are the 28 game piles, the 3 draw piles, then the discard, which is why index
        // 30 maps to the third draw pile and 31 to the discard.
        Assert.Equal(32, layout.layoutDecks.Count);
        Assert.Equal(layout.layoutDecks[27].pos, creator.deckGames[27].transform.localPosition);
        Assert.True(creator.deckGames[27].activeSelf);
        Assert.False(creator.deckGames[28].activeSelf);
        Assert.Equal(layout.layoutDecks[30].pos, creator.drawDecks[2].transform.localPosition);
        Assert.Equal(layout.layoutDecks[31].pos, creator.asDeck.transform.localPosition);
    }

    [Fact]
    public void ASavedLayoutReadsBackAsANewNumberOrInPlace()
    {
        var (creator, layout) = Editor();
        layout.LoadLayout(0);
        var records = Records(layout);
        // The ratio and a count of 40 are set before saving, so the stored ratio and the new
        // number can both be checked.
        layout.canvas_ratio = 0.25f;
        Globals.Instance.LayoutCount.val = 40;

        // A plain save takes the next number, 40, and raises the count to 41; a save in place over
        // 40 leaves the count alone.
        layout.SaveLayout();
        Assert.Equal(41, Globals.Instance.LayoutCount.val);
        layout.SaveLayout(true, 40);
        Assert.Equal(41, Globals.Instance.LayoutCount.val);

        layout.LoadLayout(40);
        Assert.Equal(records, Records(layout));
        // The editor's file is copied under Resources so that LoadLayout() with no argument, which
        // goes by Globals.layout, can find it; the copy is deleted once read.
        File.Copy("Assets/_Layouts/40.txt", "Assets/Resources/Layouts/40.txt", true);
        Globals.Instance.layout = 40;
        layout.LoadLayout();
        File.Delete("Assets/Resources/Layouts/40.txt");
        Assert.Equal(records, Records(layout));
        // The ratio read back from the file is applied to the CanvasScaler.
        Assert.Equal(0.25f, layout.GetComponent<CanvasScaler>().matchWidthOrHeight);
    }
}

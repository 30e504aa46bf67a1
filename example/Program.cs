// The start: builds the menu, then the game scene when a layout is picked, runs frames, and passes
// typed lines on as the player's clicks. Run it from the repository's root.
using System;
using System.Linq;
using UnityEngine;

// Globals is a separate root, so LoadGame, which destroys only the current scene's root, keeps it.
Scenes.CreateGlobals();
var menu = Scenes.LoadMenu();
HintScript hint = null;
Print();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Cleared on every command, so Print lists a hint only right after 'hint'.
    hint = null;
    // Found only while the game scene is alive; on the menu it is null and converts to false,
    // which decides between menu and game commands.
    var rule = UnityEngine.Object.FindObjectOfType<Pyramid>();
    var command = words.Length > 0 ? words[0] : "";
    int n = -1;
    // True only for exactly two words with a numeric second: 'click 3' gives n = 3, while 'click 3
    // 4' falls through to unknown command.
    bool number = words.Length == 2 && int.TryParse(words[1], out n);
    var buttons = menu.root.GetComponentsInChildren<LayoutButton>();
    if (command == "layout" && number && n >= 0 && n < buttons.Length)
    {
        // OnClick requests the Game scene, and LoadMenu hooked that request to Scenes.LoadGame,
        // which builds the board and runs its first frames.
        buttons[n].OnClick();
    }
    else if (command == "continue" && !rule)
    {
        // Makes AbstractRule.Start resume with loadGame instead of dealing.
        Globals.Instance.loadSavedGame = true;
        Scenes.LoadGame();
    }
    else if (command == "click" && rule && number)
    {
        // A click reaches only an active card: the top card of the pile.
        if (n >= 0 && n < rule.decks.Count && rule.decks[n].cards.Count > 0 && rule.decks[n].GetLastCard().gameObject.activeSelf)
        {
            rule.MoveAutoCard(rule.decks[n].GetLastCard());
        }
        else
        {
            Console.WriteLine("no card to click on pile " + n);
        }
    }
    else if (command == "draw" && rule)
    {
        rule.DrawCards();
    }
    else if (command == "hint" && rule)
    {
        hint = rule.ShowHints()[0];
    }
    else if (command == "restart" && rule)
    {
        rule.loadOriginalState();
    }
    else if (command == "colors" && rule)
    {
        rule.DisplayColorHint();
    }
    else
    {
        Console.WriteLine("unknown command: " + line);
    }
    // Five frames of 0.02 s each advance Time.time by 0.1 s before the board is printed.
    Engine.Frames(5);
    Print();
}
// Sends OnApplicationQuit, where AbstractRule records the position that 'continue' later loads.
Engine.Quit();

void Print()
{
    var rule = UnityEngine.Object.FindObjectOfType<Pyramid>();
    if (!rule)
    {
        var count = menu.root.GetComponentsInChildren<LayoutButton>().Length;
        // With three buttons this prints 'layouts 0 to 2'.
        Console.WriteLine("menu: layouts 0 to " + (count - 1) + "; type 'layout N', 'continue' or 'quit'");
        return;
    }
    for (int i = 0; i < rule.decks.Count; i++)
    {
        var d = rule.decks[i];
        Console.WriteLine("pile " + i + " " + d.GetType().Name + ": " + string.Join(" ", d.cards.Select(Scenes.Card)));
    }
    // Each hinted card with the index of its pile; nothing when no hint was asked for.
    var hinted = hint ? hint.cards.Select(c => Scenes.Card(c) + " (pile " + rule.decks.IndexOf(c.deck) + ")") : new string[0];
    Console.WriteLine("score: " + InGameUIHandler.Instance.score);
    Console.WriteLine("hint: " + string.Join(", ", hinted));
    Console.WriteLine("won: " + (rule.CheckWinState() ? "yes" : "no"));
    Console.WriteLine("type 'click P', 'draw', 'hint', 'restart', 'colors' or 'quit'");
}

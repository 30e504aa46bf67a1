using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the start: the scenes that Unity's editor would hold, built in code. Art is
/// blank: the vignettes, the card faces, the click sound and the colour-hint panel are empty holders.
/// Paths are relative to the working folder, the repository's root.
/// </summary>
public static class Scenes
{
    public static readonly Vector2 CardSize = new Vector2(100, 140);
    static GameObject current;

    // Kept across scenes, as with DontDestroyOnLoad.
    public static Globals CreateGlobals()
    {
        var globals = new GameObject("Globals").AddComponent<Globals>();
        globals.LayoutVign = Directory.GetFiles("Assets/Resources/Layouts").Select(f => new Sprite()).ToArray();
        return globals;
    }

    public static LoadLayout LoadMenu()
    {
        current = new GameObject("Menu");
        var prefabs = Child("Prefabs", current);
        prefabs.SetActive(false);
        var button = Child("LayoutButton", prefabs);
        button.AddComponent<Image>();
        button.AddComponent<LayoutButton>();
        var menu = current.AddComponent<LoadLayout>();
        menu.prefab = button;
        menu.root = Child("Buttons", current).transform;
        SceneManager.sceneRequested = name => LoadGame();
        Engine.Frames(1);
        return menu;
    }

    public static Pyramid LoadGame()
    {
        if (current)
        {
            Object.Destroy(current);
        }
        current = new GameObject("Game");
        var canvas = Child("Canvas", current);
        canvas.AddComponent<CanvasScaler>();
        var layout = canvas.AddComponent<LayoutScript>();
        layout.layoutDecks = new List<strLayoutDeck>();
        var prefabs = Child("Prefabs", current);
        prefabs.SetActive(false);
        var card = Child("Card", prefabs);
        card.GetComponent<RectTransform>().sizeDelta = CardSize;
        var cardScript = card.AddComponent<CardScript>();
        cardScript.icnFront = Child("Front", card).AddComponent<Image>();
        var colorHint = Child("ColorHint", prefabs);
        colorHint.AddComponent<Image>();
        Child("UI", canvas).AddComponent<InGameUIHandler>();
        var sound = Child("Sound", current);
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundEventManager>();
        current.AddComponent<AudioCollection>().sfx_menu_clic = new AudioClip();
        var rule = current.AddComponent<Pyramid>();
        rule.layout = layout;
        rule.gameBoard = Child("Board", canvas).transform;
        rule.deckPrefab = Child("Pile", prefabs);
        rule.cardPrefab = card;
        rule.ColorHintPrefab = colorHint;
        // The deal, then the reorder 0.05 s later.
        Engine.Frames(5);
        return rule;
    }

    static GameObject Child(string name, GameObject parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    // Face value and suit; a face-down card as ##; the selected card, highlighted, with a *.
    public static string Card(CardScript c)
    {
        if (!c.showing)
        {
            return "##";
        }
        return "A23456789TJQK"[c.cardValue] + "" + "HDCS"[(int)c.cardColor] + (c.icnFront.color.Equals(Color.cyan) ? "*" : "");
    }
}

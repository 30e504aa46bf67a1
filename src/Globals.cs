/*
 * Holds the settings shared by the menu and the game, and wraps PlayerPrefs so saved values read
 * like fields. IntPref reads and writes one integer key on each access, while IntMap and BoolMap
 * build one key per card. Nothing is cached in memory: every read goes to PlayerPrefs and every
 * write goes straight there, so the maps hold whatever the last Record wrote.
 */
using UnityEngine;

/// <summary>
/// Values shared by the scenes. The layout counters and the card maps are kept in PlayerPrefs: a
/// map's key is its name followed by the card's number, "0" to "51".
/// </summary>
public class Globals : MonoBehaviour
{
    public enum eDifficulty { Normal }

    public int layout;
    public bool loadSavedGame;
    public Sprite[] LayoutVign;
    public IntPref LayoutCount = new IntPref("LayoutCount");
    public IntPref lastLayout = new IntPref("lastLayout");

    // The position saved on quit, for resume.
    public IntMap cardStateDeck = new IntMap("cardStateDeck");
    public IntMap cardStateColor = new IntMap("cardStateColor");
    public IntMap cardStateValue = new IntMap("cardStateValue");
    public BoolMap cardStateShowing = new BoolMap("cardStateShowing");
    public IntMap cardStateIndexInDeck = new IntMap("cardStateIndexInDeck");

    // The deal, for restart.
    public IntMap cardInitialDeck = new IntMap("cardInitialDeck");
    public IntMap cardInitialColor = new IntMap("cardInitialColor");
    public IntMap cardInitialValue = new IntMap("cardInitialValue");
    public BoolMap cardInitialShowing = new BoolMap("cardInitialShowing");
    public IntMap cardInitialIndexInDeck = new IntMap("cardInitialIndexInDeck");

    private static Globals _i;
    /// <summary>
    /// Found on first use and cached. If no Globals is alive yet, the lookup gives null and is
    /// tried again on the next access.
    /// </summary>
    public static Globals Instance
    {
        get
        {
            if (_i == null)
            {
                _i = FindObjectOfType<Globals>();
            }
            return _i;
        }
    }

    public class IntPref
    {
        private readonly string key;
        public IntPref(string key) { this.key = key; }
        public int val
        {
            get { return PlayerPrefs.GetInt(key); }
            set { PlayerPrefs.SetInt(key, value); }
        }
    }

    public class IntMap
    {
        private readonly string name;
        public IntMap(string name) { this.name = name; }
        /// <summary>
        /// The key is the name and the index joined, e.g. cardStateDeck with "7" gives
        /// cardStateDeck7. A key never written reads 0.
        /// </summary>
        public int this[string i]
        {
            get { return PlayerPrefs.GetInt(name + i); }
            set { PlayerPrefs.SetInt(name + i, value); }
        }
    }

    public class BoolMap
    {
        private readonly string name;
        public BoolMap(string name) { this.name = name; }
        /// <summary>
        /// Stored as 1 or 0. Only 1 reads true, so a key never written reads false.
        /// </summary>
        public bool this[string i]
        {
            get { return PlayerPrefs.GetInt(name + i) == 1; }
            set { PlayerPrefs.SetInt(name + i, value ? 1 : 0); }
        }
    }
}

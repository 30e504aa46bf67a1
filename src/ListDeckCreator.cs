/*
 * Places the scene's prebuilt deck objects, also in edit mode, through static calls that reach one
 * ListDeckCreator found lazily in the scene. Reset hides every game deck and SetGameDeck shows one
 * again while moving it, so a layout resets first and then places only the decks it uses.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ListDeckCreator : MonoBehaviour
{
    public GameObject asDeck;
    public GameObject[] drawDecks;
    public GameObject[] deckGames;

    private static ListDeckCreator _i;
    private static ListDeckCreator I
    {
        get
        {
            if (_i == null)
            {
                _i = FindObjectOfType<ListDeckCreator>();
            }
            return _i;
        }
    }

    public static void Reset()
    {
        foreach (var dg in I.deckGames)
        {
            dg.SetActive(false);
        }
    }

    public static void SetASDeck(Vector3 pos)
    {
        I.asDeck.transform.localPosition = pos;
    }

    public static void SetDrawDeck(Vector3 pos, int i)
    {
        I.drawDecks[i].transform.localPosition = pos;
    }

    public static void SetGameDeck(Vector3 pos, int i)
    {
        I.deckGames[i].SetActive(true);
        I.deckGames[i].transform.localPosition = pos;
    }
}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// One button of the layout chooser: shows the layout's vignette, and starts a new game on it.
/// </summary>
public class LayoutButton : MonoBehaviour
{
    private int index;

    public void Init(int i)
    {
        index = i;
        GetComponent<Image>().sprite = Globals.Instance.LayoutVign[i];
    }

    public void OnClick()
    {
        Globals.Instance.layout = index;
        Globals.Instance.loadSavedGame = false;
        SceneManager.LoadScene("Game");
    }
}

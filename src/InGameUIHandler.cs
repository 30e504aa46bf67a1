/*
 * Holds the score and the colour-hint panel. CreateColorUI instantiates the prefab under this
 * object with the given anchors, and DestroyColorUI removes it.
 */
using UnityEngine;

public class InGameUIHandler : MonoBehaviour
{
    public static InGameUIHandler Instance;
    public int score;
    private GameObject colorUI;

    void Awake()
    {
        Instance = this;
    }

    public void CreateColorUI(GameObject prefab, Vector2 anchorMin, Vector2 anchorMax)
    {
        colorUI = Instantiate(prefab);
        colorUI.transform.SetParent(transform);
        var rt = colorUI.GetComponent<RectTransform>();
        rt.anchorMin = anchorMin;
        rt.anchorMax = anchorMax;
    }

    public void DestroyColorUI()
    {
        // Does nothing when no panel was created or it is already gone.
        if (colorUI)
        {
            Destroy(colorUI);
        }
    }
}

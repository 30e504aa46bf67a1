/*
 * Moves a RectTransform's anchorMin and anchorMax together from the from pair to the to pair, or
 * back with PlayReverse, after delay seconds.
 */
using UnityEngine;

/// <summary>
/// Linear anchor tween with no curve; progress runs from 0 to 1.
/// </summary>
public class TweenAnchor : MonoBehaviour
{

    public Vector2 from_AnchorMin;
    public Vector2 from_AnchorMax;
    public Vector2 to_AnchorMin;
    public Vector2 to_AnchorMax;
    public float duration;
    public float delay;

    private bool Lerping;
    private bool Reverse;
    private float progress;
    private float startTime;
    private RectTransform rt;

    void Start()
    {
        rt = GetComponent<RectTransform>();
    }

    public void Play()
    {
        progress = 0;
        // Here the delay counts from the call itself.
        startTime = Time.time + delay;
        Reverse = false;
        Lerping = true;
    }
    public void PlayReverse()
    {
        // Reverse starts at 1 and counts down, so the same Lerp calls run back toward the from
        // anchors.
        progress = 1;
        startTime = Time.time + delay;
        Reverse = true;
        Lerping = true;
    }

    public void SetAnchor(Vector2[] from, Vector2[] to)
    {
        // Each array holds the min anchor then the max anchor; any other length is logged and
        // ignored.
        if (from.Length != 2 || to.Length != 2)
        {
            Debug.LogError("SetAnchor : Invalid Array Size");
            return;
        }

        from_AnchorMin = from[0];
        from_AnchorMax = from[1];
        to_AnchorMin = to[0];
        to_AnchorMax = to[1];
    }

    /// <summary>
    /// Progress isn't clamped, but Vector2.Lerp clamps its t, so the last frame lands exactly on
    /// the end anchors; duration 0 makes the first step infinite and finishes at once.
    /// </summary>
    void Update()
    {
        if (!Lerping || Time.time < startTime)
            return;

        if (!Reverse)
        {
            progress += Time.deltaTime / duration;
            rt.anchorMin = Vector2.Lerp(from_AnchorMin, to_AnchorMin, progress);
            rt.anchorMax = Vector2.Lerp(from_AnchorMax, to_AnchorMax, progress);
            if (progress >= 1)
            {
                Lerping = false;
            }
        }
        else {
            progress -= Time.deltaTime / duration;
            rt.anchorMin = Vector2.Lerp(from_AnchorMin, to_AnchorMin, progress);
            rt.anchorMax = Vector2.Lerp(from_AnchorMax, to_AnchorMax, progress);
            if (progress <= 0)
            {
                Lerping = false;
            }
        }
    }
}

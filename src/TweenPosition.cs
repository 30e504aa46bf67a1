/*
 * Drives anchoredPosition through the Tween base; z is dropped because anchoredPosition is a
 * Vector2.
 */
using UnityEngine;

public class TweenPosition : Tween
{
    protected override Vector3 Current()
    {
        return rt.anchoredPosition;
    }

    protected override void UpdateMe(Vector3 v)
    {
        rt.anchoredPosition = v;
    }

    protected override void Init(Vector3 v)
    {
        rt.anchoredPosition = v;
    }
}

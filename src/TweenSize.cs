/*
 * Tweens sizeDelta through the Tween base; only x and y are used because sizeDelta is a Vector2.
 */
using UnityEngine;

public class TweenSize : Tween
{
    protected override Vector3 Current()
    {
        return rt.sizeDelta;
    }

    protected override void UpdateMe(Vector3 v)
    {
        rt.sizeDelta = v;
    }

    protected override void Init(Vector3 v)
    {
        rt.sizeDelta = v;
    }
}

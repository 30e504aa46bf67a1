/*
 * Tweens the RectTransform's local scale through the Tween base, applying the start scale on Play.
 */
using UnityEngine;

public class TweenScale : Tween
{
    protected override Vector3 Current()
    {
        return rt.localScale;
    }

    protected override void UpdateMe(Vector3 v)
    {
        rt.localScale = v;
    }
    
    protected override void Init(Vector3 v)
    {
        rt.localScale = v;
    }
}

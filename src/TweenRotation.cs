/*
 * Tweens local Euler angles component by component, so 350 to 10 degrees turns back through 340
 * degrees rather than forward 20.
 */
using UnityEngine;

public class TweenRotation : Tween
{
    protected override Vector3 Current()
    {
        return rt.localRotation.eulerAngles;
    }

    protected override void UpdateMe(Vector3 v)
    {
        rt.localRotation = Quaternion.Euler(v);
    }

    protected override void Init(Vector3 v)
    {
        rt.localRotation = Quaternion.Euler(v);
    }
}

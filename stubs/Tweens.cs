// Stand-in for the NGUI-style tween components (UITweener, TweenPosition, TweenScale): each moves
// its transform between from and to over its duration, in unscaled time, and stops at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    [System.NonSerialized] float factor;
    [System.NonSerialized] int direction = 1;

    public void PlayForward() { direction = 1; enabled = true; }
    public void PlayReverse() { direction = -1; enabled = true; }
    public void ResetToBeginning() { factor = direction > 0 ? 0 : 1; Sample(factor); }

    void Update()
    {
        factor = Mathf.Clamp01(factor + direction * Time.fixedDeltaTime / Mathf.Abs(duration > 0 ? duration : 0.0001f));
        Sample(factor);
        if ((direction > 0 && factor >= 1) || (direction < 0 && factor <= 0)) enabled = false;
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

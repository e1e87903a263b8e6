// Stand-in for NGUI's TweenPosition: tweens localPosition.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition t = Begin<TweenPosition>(go, duration, 0f);
        t.from = t.value;
        t.to = pos;
        if (duration <= 0f)
            t.value = pos;
        return t;
    }

    protected override void OnSample(float factor)
    {
        value = from * (1f - factor) + to * factor;
    }
}

// Stand-in for NGUI's TweenScale: tweens localScale.
using UnityEngine;

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = Begin<TweenScale>(go, duration, 0f);
        t.from = t.value;
        t.to = scale;
        if (duration <= 0f)
            t.value = scale;
        return t;
    }

    protected override void OnSample(float factor)
    {
        value = from * (1f - factor) + to * factor;
    }
}

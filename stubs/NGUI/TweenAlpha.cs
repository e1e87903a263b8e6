// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget (or panel) on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            return w != null ? w.alpha : GetComponent<UIPanel>().alpha;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null)
                w.alpha = value;
            else
                GetComponent<UIPanel>().alpha = value;
        }
    }

    protected override void OnSample(float factor)
    {
        value = from * (1f - factor) + to * factor;
    }
}

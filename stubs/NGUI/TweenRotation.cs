// Stand-in for NGUI's TweenRotation: tweens localRotation between two euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnSample(float factor)
    {
        value = Quaternion.Euler(from * (1f - factor) + to * factor);
    }
}

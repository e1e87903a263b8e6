/*
 * Hands its own object back to ObjectPool after a delay in seconds, using Invoke.
 */
using UnityEngine;

public class EffectRestore : MonoBehaviour
{
    public void SetRestoreTime(float time)
    {
        Invoke("Restore", time);
    }

    public void Restore()
    {
        ObjectPool.Instance.Restore(gameObject);
    }
}

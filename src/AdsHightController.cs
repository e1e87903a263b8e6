/*
 * A MonoBehaviour whose constructor and OnEnable hook are both empty, so it adds no behaviour.
 */
using UnityEngine;

public class AdsHightController : MonoBehaviour
{
    public AdsHightController()
    { }

    void OnEnable()
    {
    }

}

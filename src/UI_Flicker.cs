using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Makes an object flicker in bursts with DOTween: after an initial delay it squashes the Y scale
/// to zero and grows it back FlickCount times, then waits a random time before the next burst. The
/// scale recorded in Awake is the size every flick returns to.
/// </summary>
public class UI_Flicker : MonoBehaviour
{
    #region Declaration
    // FloatVariables
    [SerializeField] private float startDelay;
    [SerializeField] private float minDeley;
    [SerializeField] private float maxDelay;
    [SerializeField] private int FlickCount;
    [SerializeField] private float FlickDeley;

    // Coroutines
    private Coroutine myRoutine;

    // WaitForSeconds
    private WaitForSeconds waitFlickDelay;

    // Temp
    private Vector3 defaultLocalScale;
    #endregion

    #region MonoBehaviour Functions
    void Awake()
    {
        // The wait is built once from FlickDeley in Awake, so later changes to FlickDeley alter
        // the tween length but not these pauses.
        waitFlickDelay = new WaitForSeconds(FlickDeley);
        defaultLocalScale = transform.localScale;
    }

    void OnEnable()
    {
        if (myRoutine != null) 
            StopCoroutine (myRoutine);

        myRoutine = StartCoroutine(RunFlicker());
    }
    #endregion

    #region Coroutines
    IEnumerator RunFlicker()
    {
        yield return new WaitForSeconds(startDelay);
        while (gameObject.activeInHierarchy)
        {
            // Kills any scale tween still running from the previous burst before the scale is
            // forced.
            transform.DOKill();
            float delay = Random.Range(minDeley, maxDelay);
            // Each flick takes two FlickDeley steps, so FlickCount 3 with FlickDeley 0.1 gives a
            // 0.6 second burst.
            for (int i = 0; i < FlickCount; i++)
            {
                transform.localScale = new Vector3(defaultLocalScale.x, 0f, defaultLocalScale.z);
                yield return waitFlickDelay;
                // The grow tween lasts as long as the following wait, so each flick ends at full
                // height before the next squash.
                transform.DOScaleY(defaultLocalScale.y, FlickDeley)
                    .SetEase(Ease.OutQuart);
                yield return waitFlickDelay;
            }
            yield return new WaitForSeconds(delay);
        }
        yield break;
    }
    #endregion
}

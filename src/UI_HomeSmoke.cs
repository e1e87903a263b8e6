/*
 * Emits smoke puffs from a small pool of images: a coroutine takes a free image index from a
 * queue, shows the image and tweens its scale and position over a randomised time, and the tween's
 * finish callback hides and resets the image and puts its index back. A new puff starts after a
 * random pause, but only once an index is free, so no more than SmokeImages.Length puffs are
 * visible at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 작은 집에서 올라가는 연기 애니메이션
/// </summary>
public class UI_HomeSmoke : MonoBehaviour
{
    #region Declaration
    // Vector3
    [SerializeField] private Vector3 movePosition;
    [SerializeField] private Vector3 startScale = Vector3.one;

    // FloatVariables
    [SerializeField] private float DefaultTime;

    // Vector3
    private Vector3 defaultPosition;

    // WaitForSeconds
    private WaitForSeconds waitForTween;

    // Coroutines
    private Coroutine myRoutine;

    // GameObject
    [SerializeField] private GameObject[] SmokeImages = new GameObject[2];
    #endregion

    #region MonoBehaviour Functions
    void Awake()
    {
        // Built once from DefaultTime in Awake, so later changes to DefaultTime do not affect it.
        waitForTween = new WaitForSeconds(DefaultTime);
        defaultPosition = transform.localPosition;
    }

    /// <summary>
    /// Hides, shrinks and moves back any puff still visible from an earlier run, because the finish
    /// callbacks of tweens cut short by disabling may not have reset it.
    /// </summary>
    void OnEnable()
    {
        if (myRoutine != null) 
            StopCoroutine(myRoutine);

        for (int i = 0; i < SmokeImages.Length; ++i)
        {
            if (SmokeImages[i].activeInHierarchy == true)
            {
                SmokeImages[i].SetActive(false);
                SmokeImages[i].transform.localScale = startScale * 0.2f;
                SmokeImages[i].transform.localPosition = Vector3.zero;
            }
        }

        myRoutine = StartCoroutine(RunSmoke());
    }
    #endregion

#region Coroutines
    private IEnumerator RunSmoke()
    {
        // The queue is local to this run and filled with every image index, so each enable starts
        // with all puffs available.
        Queue<int> avaibleIndexs = new Queue<int>();
        for (int i = 0; i < SmokeImages.Length; ++i)
            avaibleIndexs.Enqueue(i);

        while (gameObject.activeInHierarchy)
        {
            // Adds 0 to 2 seconds in half-second steps: a random 1.3 doubles to 2.6, rounds to 3
            // and halves to 1.5, giving DefaultTime + 1.5.
            float randomTime = Mathf.Round(Random.Range(0f, 2f) * 2f) * 0.5f + DefaultTime;
            int copiedIndex = avaibleIndexs.Dequeue();
            SmokeImages[copiedIndex].SetActive(true);
            // Each puff grows toward startScale while moving to movePosition over the same time.
            TweenScale.Begin(SmokeImages[copiedIndex], randomTime, startScale);
            TweenPosition tweening = TweenPosition.Begin(SmokeImages[copiedIndex], randomTime, movePosition);
            // The finish callback puts the image back to its hidden small starting state before
            // returning the index, so the next use starts clean.
            tweening.AddOnFinished(
                () =>
                {
                    SmokeImages[copiedIndex].SetActive(false);
                    SmokeImages[copiedIndex].transform.localPosition = Vector3.zero;
                    SmokeImages[copiedIndex].transform.localScale = startScale * 0.2f;
                    avaibleIndexs.Enqueue(copiedIndex);
                });
            // A pause of half to one and a half DefaultTime separates puffs, then the loop blocks
            // until some puff has finished if none is free.
            yield return new WaitForSeconds(Random.Range(DefaultTime * 0.5f, DefaultTime * 1.5f));
            yield return new WaitUntil(() => avaibleIndexs.Count > 0);
        }
    }
#endregion
}

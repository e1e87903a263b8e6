using System.Collections;
using UnityEngine;

/// <summary>
/// Animates a fishing scene: one coroutine swings the rod with an NGUI TweenRotation toward a
/// random angle and back, then pauses for a random time, while a second coroutine turns the rope
/// pivot toward its look target every frame. Re-enabling restarts both loops; the tween is created
/// once and reused.
/// </summary>
public class UI_Fishing : MonoBehaviour
{
    #region Declaration
    // FloatVariables
    [SerializeField] private float minDelay;
    [SerializeField] private float maxDelay;
    [SerializeField] private float minRunTime;
    [SerializeField] private float maxRunTime;

    // GameObject or Transform
    [SerializeField] private GameObject RodPivot;
    [SerializeField] private Transform RopePivotTransform;
    [SerializeField] private Transform RopeLookTransform;

    [Header("시작각도, 끝각도(최소, 최대)")]
    [SerializeField] private float RodStartZAixs;
    [SerializeField] private float minRotateZAixs;
    [SerializeField] private float maxRotateZAixs;

    // Components
    private TweenRotation tweenRotation;

    // Temp
    private GameObject myObject;
    #endregion

    #region MonoBehaviour Functions
    void Awake()
    {
        myObject = gameObject;
    }

    void OnEnable()
    {
        // Stopping before restarting keeps repeated enables from running two swing loops on the
        // same tween.
        StopAllCoroutines();
        // The tween is created on first enable only and kept for later enables.
        if (tweenRotation == null) InitializeTween();
        StartCoroutine(RodRotate());
        StartCoroutine(RopeRotate());
    }
    #endregion

    #region Coroutines
    ///<summary> 낚시대 흔들림 효과를 위한 코루틴 </summary>
    private IEnumerator RodRotate()
    {
        while (gameObject.activeInHierarchy)
        {
            float runtime = Random.Range(minRunTime, maxRunTime);
            float endAngle = Random.Range(minRotateZAixs, maxRotateZAixs);

            // Each swing gets a fresh target angle and duration; from stays at the start angle set
            // at initialisation.
            tweenRotation.to = Vector3.forward * endAngle;
            tweenRotation.duration = runtime;
            tweenRotation.enabled = true;
            // PingPong plays out and back, so waiting twice the duration covers one full swing;
            // with runtime 1.5 the wait is 3 seconds.
            yield return new WaitForSeconds(runtime * 2f);
            // Disabling the tween freezes the rod until the next swing is set up.
            tweenRotation.enabled = false;
            yield return new WaitForSeconds(Random.Range(minDelay, maxDelay));
        }
    }

    ///<summary> 줄이 항상 물 쪽을 향하도록 하는 코루틴 </summary>
    private IEnumerator RopeRotate()
    {
        while (gameObject.activeInHierarchy)
        {
            LookAtRopeEnd();
            // Yielding null re-aims the rope once per frame so it follows the swinging rod.
            yield return null;
        }
    }
    #endregion

    #region Functions
    ///<summary> TweenRotation 초기화 함수 </summary>
    void InitializeTween()
    {
        // Begin adds or reuses a TweenRotation on the rod pivot; it is disabled at the end so it
        // stays still until RodRotate sets a target.
        tweenRotation = UITweener.Begin<TweenRotation>(RodPivot, 0, 0f);
        tweenRotation.style = UITweener.Style.PingPong;
        tweenRotation.value = Quaternion.Euler(Vector3.forward * RodStartZAixs);
        tweenRotation.from = Vector3.forward * RodStartZAixs;
        tweenRotation.to = Vector3.forward * RodStartZAixs;
        tweenRotation.enabled = false;
    }

    ///<summary> 실행과 동시에 줄이 항상 물 쪽을 향하도록 해준다. </summary>
    private void LookAtRopeEnd()
    {
        RopePivotTransform.LookAt(RopeLookTransform);
    }
    #endregion
}

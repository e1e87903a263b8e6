using System.Collections;
using UnityEngine;

/// <summary>
/// Makes a light pulse by tweening its alpha with an NGUI TweenAlpha in ping-pong style; each cycle
/// picks a new duration and end alpha within the configured ranges and then waits for one pulse
/// plus a random pause. The tween is created on the first cycle and keeps running between cycles,
/// with only its duration and target changing.
/// </summary>
public class UI_IglooLight : MonoBehaviour
{
    #region Declaration
    // FloatVariables
    [SerializeField] [Range(0f, 1f)] private float startAlpha;
    [SerializeField] [Range(0f, 1f)] private float minEndAlpha;
    [SerializeField] [Range(0f, 1f)] private float maxEndAlpha;
    [SerializeField] private float minTime;
    [SerializeField] private float maxTime;
    [SerializeField] private float delay;

    // Coroutines
    private Coroutine myRoutine;

    // Components
    private TweenAlpha tweenAlpha;
    #endregion

    #region MonoBehaviour Functions
    void OnEnable()
    {
        // Stopping the old routine keeps repeated enables from running two loops that overwrite
        // the same tween.
        if (myRoutine != null) 
            StopCoroutine (myRoutine);

        myRoutine = StartCoroutine(RunLightAlpha());
    }
    #endregion

    #region Function
    /// <summary> TweenAlpha 컴포넌트 초기화 </summary>
    void InitializeTween(float runtime, float endAlpha)
    {
        // Begin adds or reuses a TweenAlpha on this object and starts it; ping-pong style then
        // swings alpha between startAlpha and endAlpha indefinitely.
        tweenAlpha = UITweener.Begin<TweenAlpha>(gameObject, runtime, 0f);
        tweenAlpha.style = UITweener.Style.PingPong;
        tweenAlpha.value = startAlpha;
        tweenAlpha.from = startAlpha;
        tweenAlpha.to = endAlpha;
    }
    #endregion

    #region Coroutines
    IEnumerator RunLightAlpha()
    {
        while (gameObject.activeInHierarchy)
        {
            float runtime = Random.Range(minTime, maxTime);
            float endAlpha = Random.Range(minEndAlpha, maxEndAlpha);

            if (tweenAlpha == null)    //처음 코루틴이 실행될때 한번만 tween 컴포넌트 초기화 
                InitializeTween(runtime, endAlpha);
            
            //runtime 과 endalpha 값을 변경해준다.
            tweenAlpha.duration = runtime;
            tweenAlpha.to = endAlpha;
            // Waits for one there-and-back pulse plus a pause of half to one and a half delay:
            // runtime 1 with delay 2 waits between 3 and 5 seconds.
            yield return new WaitForSeconds(runtime * 2f + Random.Range(delay * 0.5f, delay * 1.5f));
        }
    }
    #endregion
}

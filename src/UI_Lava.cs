using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// 용암 애니메이션
/// </summary>
public class UI_Lava :MonoBehaviour
{
    #region Declaration
    // FloatVariables
    [SerializeField][Range(0f,1f)] private float minSize;
    [SerializeField] [Range(0f, 1f)] private float maxSize;
    [SerializeField] private float bubbleScale;
    [SerializeField] private float minTime;
    [SerializeField] private float maxTime;
    [SerializeField] private float minDelay = 0.2f;

    // GameObject
    [SerializeField] private GameObject[] LavaUps;
    [SerializeField] private GameObject[] LavaBubbles;

    // Coroutines
    private Coroutine myRoutine;

    // WaitForSeconds
    private WaitForSeconds waitDelay;
    private WaitUntil waitUntilAvailable;

    // List, Queue, Dictionary
    private Queue<int> m_availableIndexs = new Queue<int>();
    private Dictionary<int, Sequence> m_SequencesDict = new Dictionary<int, Sequence>();
    private Dictionary<int, TweenAlpha> m_AlphaTweensDict = new Dictionary<int, TweenAlpha>();

    // Lists
    private List<Sequence> m_Sequences = new List<Sequence>();
    #endregion

    #region MonoBehaviour Function
    void Awake()
    {
        // Built once from minDelay in Awake, so later changes to minDelay do not affect the spawn
        // spacing.
        waitDelay = new WaitForSeconds(minDelay);
        waitUntilAvailable = new WaitUntil(() => m_availableIndexs.Count > 0);
    }

    void OnEnable()
    {
        StopAllCoroutines();
        // Sequences killed in OnDisable never return their index, so the queue is cleared and
        // refilled with every index here rather than kept.
        m_availableIndexs.Clear();
        for (int i = 0; i < LavaBubbles.Length; ++i)
        {
            m_availableIndexs.Enqueue(i);
        }
        for (int i = 0; i < LavaUps.Length; ++i)
        {
            LavaUps[i].SetActive(false);
        }
        for (int i = 0; i < LavaBubbles.Length; ++i)
        {
            LavaBubbles[i].SetActive(false);
        }
        myRoutine = StartCoroutine(Run());
    }
    #endregion

    #region Coroutines
    ///<summary> 애니메이션을 자동으로 실행시켜주는 메인 코루틴 </summary>
    IEnumerator Run()
    {
        while(gameObject.activeInHierarchy)
        {
            // Blocks while all pairs are busy, so each index runs only one animation at a time.
            yield return waitUntilAvailable;
            int idx = m_availableIndexs.Dequeue();
            RunLavaAnimation(idx);
            yield return waitDelay;
        }
    }
    #endregion

    #region Functions
    ///<summary> 애니메티션을 실행하는 함수 </summary>
    void RunLavaAnimation(int index)
    {
        float runtime = Random.Range(minTime, maxTime);
        float scale = Random.Range(minSize, maxSize);
        // The blob starts at 0.1 scale and grows to a random size; its bubble is preset to that
        // same size before being shown.
        LavaUps[index].transform.localScale = Vector3.one * 0.1f;
        LavaUps[index].SetActive(true);
        LavaBubbles[index].SetActive(false);
        LavaBubbles[index].transform.localScale = Vector3.one * scale;
        // Timing with runtime 2: the blob grows for 2 seconds, the swap and bubble effects fire at
        // 2 seconds, and the 1 second interval keeps the sequence alive while the bubble expands
        // and fades, so it completes at 3 seconds.
        Sequence seq = DOTween.Sequence()
            .Append(
                LavaUps[index].transform.DOScale(scale, runtime)
                .SetEase(Ease.Linear))
            .AppendCallback(() =>
            {
                LavaUps[index].SetActive(false);
                LavaBubbles[index].SetActive(true);
            })
            .AppendCallback(()=> {
                RunAlphaTween(index, runtime * 0.5f);
                LavaBubbles[index].transform.DOScale(scale * bubbleScale, runtime * 0.5f)
                .SetEase(Ease.OutQuad); })
            .AppendInterval(runtime * 0.5f);
        // Kept in a list so OnDisable can kill every sequence still running.
        m_Sequences.Add(seq);
        seq.OnComplete(()=>{
                seq.Kill();
                m_Sequences.Remove(seq);
                // Returning the index only on completion keeps the pair out of use until its
                // bubble has finished.
                m_availableIndexs.Enqueue(index);
            });
    }

    ///<summary> 거품 사라지는 연출을 컨트롤하는 함수 </summary>
    void RunAlphaTween(int index, float runtime)
    {
        TweenAlpha alpha = null;
        // One TweenAlpha per index is created and cached; runtime is used only when it is created,
        // and later calls reuse that tween as it is.
        if (!m_AlphaTweensDict.TryGetValue(index, out alpha))
        {
            alpha = UITweener.Begin<TweenAlpha>(LavaBubbles[index], runtime, 0f);
            alpha.style = UITweener.Style.Once;
            alpha.from = 1f;
            alpha.to = 0f;
            m_AlphaTweensDict.Add(index, alpha);
        }
        // Resetting puts alpha back to 1 before replaying, so a reused bubble fades from fully
        // visible again.
        alpha.ResetToBeginning();
        alpha.enabled = true;
    }

    ///<summary> DoTween 오브젝트를 전부 제거해준다. </summary>
    void OnDisable()
    {
        StopAllCoroutines();
        foreach (Sequence seq in m_Sequences)
        {
            seq.Kill();
        }
        m_Sequences.Clear();
    }
    #endregion
}

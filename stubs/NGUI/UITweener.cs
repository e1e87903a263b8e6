// Stand-in for NGUI's UITweener: drives a 0..1 factor each frame and samples a value from it.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style;
    public float duration = 1f;
    public float delay;
    public float tweenFactor;
    private float m_Dir = 1f;
    private float m_Wait;
    private bool m_Started;
    private List<Action> m_OnFinished = new List<Action>();

    public static T Begin<T>(GameObject go, float duration, float delay) where T : UITweener
    {
        T t = go.GetComponent<T>();
        if (t == null)
            t = go.AddComponent<T>();
        t.style = Style.Once;
        t.duration = duration;
        t.delay = delay;
        t.tweenFactor = 0f;
        t.m_Dir = 1f;
        t.m_Started = false;
        t.m_OnFinished.Clear();
        // A zero duration shows the end at once and leaves the factor at the start.
        t.enabled = duration > 0f;
        if (duration <= 0f)
            t.OnSample(1f);
        return t;
    }

    public void ResetToBeginning()
    {
        m_Started = false;
        tweenFactor = 0f;
        m_Dir = 1f;
        OnSample(0f);
    }

    public void AddOnFinished(Action callback)
    {
        m_OnFinished.Add(callback);
    }

    private void Update()
    {
        // Uses scaled Time.deltaTime, while NGUI's UITweener by default ignores the time scale and
        // uses real time.
        float dt = Time.deltaTime;
        if (!m_Started)
        {
            m_Started = true;
            m_Wait = delay;
        }
        if (m_Wait > 0f)
        {
            m_Wait -= dt;
            if (m_Wait > 0f)
                return;
            dt = -m_Wait;
        }
        float f = duration > 0f ? tweenFactor + m_Dir * dt / duration : 1f;
        if (style == Style.Loop && f > 1f)
            f -= (int)f;
        else if (style == Style.PingPong && (f > 1f || f < 0f))
        {
            f = f > 1f ? 2f - f : -f;
            m_Dir = -m_Dir;
        }
        tweenFactor = Mathf.Clamp01(f);
        // The factor reaches OnSample linearly; NGUI can first reshape it with its easing method
        // and animation curve, which this stub lacks.
        OnSample(tweenFactor);
        if (style == Style.Once && f >= 1f)
        {
            enabled = false;
            foreach (Action a in m_OnFinished.ToArray())
                a();
        }
    }

    protected abstract void OnSample(float factor);
}

// Stand-in for DOTween's Tween: a timeline with delay, loops, ease and a completion callback.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object m_Target;
        internal float m_Duration;
        internal float m_Delay;
        internal float m_At;
        internal float m_Elapsed;
        internal float m_Pos = -1f;
        internal int m_Loops = 1;
        internal LoopType m_LoopType;
        internal Ease m_Ease = Ease.OutQuad;
        internal Action m_OnComplete;
        internal bool m_Active = true;
        internal bool m_Started;

        protected Tween()
        {
            TweenRunner.Add(this);
        }

        internal float Full
        {
            get { return m_Loops < 0 ? float.PositiveInfinity : m_Duration * m_Loops; }
        }

        /// <summary>
        /// This stub's Kill takes no complete flag and only marks the tween inactive, so its
        /// OnComplete never fires; DOTween's Kill(true) completes the tween first.
        /// </summary>
        public void Kill()
        {
            m_Active = false;
        }

        internal void Step(float dt)
        {
            m_Elapsed += dt;
            if (m_Elapsed >= m_Delay)
                Goto(Mathf.Min(m_Elapsed - m_Delay, Full));
        }

        // Moves to time t of the whole timeline (all loops); the start value is taken on the first call.
        internal void Goto(float t)
        {
            if (!m_Started)
            {
                m_Started = true;
                OnStart();
            }
            m_Pos = t;
            int n = m_Duration > 0f ? (int)(t / m_Duration) : 0;
            if (m_Loops > 0 && n >= m_Loops)
                n = m_Loops - 1;
            float x = m_Duration > 0f ? Mathf.Clamp01(t / m_Duration - n) : 1f;
            if (m_LoopType == LoopType.Yoyo && n % 2 == 1)
                x = 1f - x;
            Apply(Eval(x));
            if (t >= Full && m_Active)
            {
                m_Active = false;
                if (m_OnComplete != null)
                    m_OnComplete();
            }
        }

        private float Eval(float x)
        {
            float y = 1f - x;
            switch (m_Ease)
            {
                case Ease.InQuart: return x * x * x * x;
                case Ease.OutQuart: return 1f - y * y * y * y;
                case Ease.OutQuad: return 1f - y * y;
                case Ease.OutCubic: return 1f - y * y * y;
                case Ease.InCubic: return x * x * x;
                case Ease.OutBack: return 1f + y * y * (-2.70158f * y + 1.70158f);
            }
            return x;
        }

        internal virtual void OnStart()
        {
        }

        internal abstract void Apply(float e);
    }
}

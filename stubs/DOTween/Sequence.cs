// Stand-in for DOTween's Sequence: runs its tweens and callbacks on one timeline.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Sequence : Tween
    {
        private List<Tween> m_Items = new List<Tween>();

        internal Sequence()
        {
            m_Ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(m_Duration, t);
        }

        public Sequence Insert(float atTime, Tween t)
        {
            TweenRunner.Remove(t);
            t.m_At = atTime;
            m_Items.Insert(m_Items.FindLastIndex(i => i.m_At <= atTime) + 1, t);
            m_Duration = Mathf.Max(m_Duration, atTime + t.m_Delay + t.Full);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            m_Duration += interval;
            return this;
        }

        public Sequence AppendCallback(Action callback)
        {
            return Insert(m_Duration, new Tweener(null, () => Vector3.zero, v => callback(), Vector3.zero, 0f));
        }

        internal override void Apply(float e)
        {
            float s = e * m_Duration;
            foreach (Tween t in m_Items)
            {
                float c = s - t.m_At - t.m_Delay;
                if (!t.m_Started && c < 0f)
                    continue;
                c = Mathf.Clamp(c, 0f, t.Full);
                if (c != t.m_Pos)
                    t.Goto(c);
            }
        }
    }
}

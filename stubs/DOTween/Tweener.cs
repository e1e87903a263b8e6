// Stand-in for DOTween's Tweener: moves one value (kept as a Vector3) from its start to its end.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        private Func<Vector3> m_Get;
        private Action<Vector3> m_Set;
        private Vector3 m_Start;
        private Vector3 m_End;

        internal Tweener(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            m_Target = target;
            m_Get = getter;
            m_Set = setter;
            m_End = endValue;
            m_Duration = duration;
        }

        internal override void OnStart()
        {
            m_Start = m_Get();
        }

        internal override void Apply(float e)
        {
            m_Set(m_Start * (1f - e) + m_End * e);
        }
    }
}

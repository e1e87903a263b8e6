// Stand-in for DOTween's hidden updater: a GameObject made on demand that advances the tweens each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal class TweenRunner : MonoBehaviour
    {
        private static TweenRunner s_Runner;
        private static List<Tween> s_Tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            // A destroyed runner (a fresh scene) takes the old tweens with it.
            if (s_Runner == null)
            {
                s_Tweens.Clear();
                s_Runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            s_Tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            s_Tweens.Remove(t);
        }

        internal static void Kill(object target)
        {
            foreach (Tween t in s_Tweens)
                if (t.m_Target == target)
                    t.Kill();
        }

        private void Update()
        {
            foreach (Tween t in s_Tweens.ToArray())
                if (t.m_Active)
                    t.Step(Time.deltaTime);
            s_Tweens.RemoveAll(t => !t.m_Active);
        }
    }
}

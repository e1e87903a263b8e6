// Stand-in for DOTween's settings and Transform shortcut extension methods.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_Ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.m_Delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.m_Loops = loops;
            t.m_LoopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            t.m_OnComplete = action;
            return t;
        }

        // Tweens the axes of a Transform vector that are 1 in mask and leaves the others as they are.
        private static Tweener To(Transform tr, Func<Vector3> get, Action<Vector3> set, Vector3 mask, Vector3 end, float duration)
        {
            return new Tweener(tr, get, v => set(Vector3.Scale(v, mask) + Vector3.Scale(get(), Vector3.one - mask)), end, duration);
        }

        public static Tweener DOScale(this Transform tr, float endValue, float duration)
        {
            return To(tr, () => tr.localScale, v => tr.localScale = v, Vector3.one, Vector3.one * endValue, duration);
        }

        public static Tweener DOScaleY(this Transform tr, float endValue, float duration)
        {
            return To(tr, () => tr.localScale, v => tr.localScale = v, Vector3.up, Vector3.up * endValue, duration);
        }

        public static Tweener DOMove(this Transform tr, Vector3 endValue, float duration)
        {
            return To(tr, () => tr.position, v => tr.position = v, Vector3.one, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform tr, float endValue, float duration)
        {
            return To(tr, () => tr.position, v => tr.position = v, Vector3.up, Vector3.up * endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform tr, float endValue, float duration)
        {
            return To(tr, () => tr.localPosition, v => tr.localPosition = v, new Vector3(1f, 0f, 0f), new Vector3(endValue, 0f, 0f), duration);
        }

        // Adds only its change since the last step, so several can move one transform at once.
        public static Tweener DOBlendableMoveBy(this Transform tr, Vector3 byValue, float duration)
        {
            Vector3 last = Vector3.zero;
            return new Tweener(tr, () => last = Vector3.zero, v =>
            {
                tr.position += v - last;
                last = v;
            }, byValue, duration);
        }

        /// <summary>
        /// Returns nothing and takes no complete flag, unlike DOTween's DOKill, which returns how
        /// many tweens it killed.
        /// </summary>
        public static void DOKill(this Transform tr)
        {
            TweenRunner.Kill(tr);
        }
    }
}

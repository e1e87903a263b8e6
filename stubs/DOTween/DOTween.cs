// Stand-in for DOTween's DOTween class: makes sequences and generic tweens.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
        {
            return new Tweener(null, () => new Vector3(getter().a, 0f, 0f), v =>
            {
                Color c = getter();
                c.a = v.x;
                setter(c);
            }, new Vector3(endValue, 0f, 0f), duration);
        }
    }
}

// Stand-in for DOTween: DOAnchorPos, DOSizeDelta and DOColor move a value from where it is to the
// end value over the duration, in Time.deltaTime; a destroyed target stops the tween.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { OutQuad, InOutSine }

    public class Tweener
    {
        internal static readonly List<Tweener> all = new List<Tweener>();
        Object target;
        float duration, elapsed;
        Ease ease = Ease.OutQuad;
        Action<float> apply;

        internal static Tweener Start(Object target, float duration, Action<float> apply)
        {
            var t = new Tweener() { target = target, duration = duration, apply = apply };
            all.Add(t);
            return t;
        }

        public Tweener SetEase(Ease e)
        {
            ease = e;
            return this;
        }

        internal static void StepAll()
        {
            foreach (var t in all.ToArray())
            {
                t.elapsed += Time.deltaTime;
                float k = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                k = t.ease == Ease.InOutSine ? (float)(1 - Math.Cos(Math.PI * k)) / 2 : k * (2 - k);
                if (t.target) t.apply(k);
                if (!t.target || t.elapsed >= t.duration) all.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float k) => a + (b - a) * k;

        /// <summary>
        /// The snapping argument is ignored here; DOTween with snapping on rounds the position to
        /// whole numbers.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform rt, Vector2 end, float duration, bool snapping = false)
        {
            Vector2 from = rt.anchoredPosition;
            return Tweener.Start(rt, duration, k => rt.anchoredPosition = new Vector2(Lerp(from.x, end.x, k), Lerp(from.y, end.y, k)));
        }

        public static Tweener DOSizeDelta(this RectTransform rt, Vector2 end, float duration)
        {
            Vector2 from = rt.sizeDelta;
            return Tweener.Start(rt, duration, k => rt.sizeDelta = new Vector2(Lerp(from.x, end.x, k), Lerp(from.y, end.y, k)));
        }

        public static Tweener DOColor(this Image image, Color end, float duration)
        {
            Color from = image.color;
            return Tweener.Start(image, duration, k => image.color = new Color(Lerp(from.r, end.r, k), Lerp(from.g, end.g, k), Lerp(from.b, end.b, k), Lerp(from.a, end.a, k)));
        }
    }
}

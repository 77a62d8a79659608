// A small working replacement for DOTween: moves a transform to a point over scaled time, with an ease.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad }

    public class Tween
    {
        internal Transform target;
        internal Vector3 from, to;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool killed;

        internal float Shape(float t) => ease == Ease.OutQuad ? t * (2f - t) : t;
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> live = new();

        internal static void Add(Tween tween) => live.Add(tween);

        /// <summary>Advances every live tween; a tween whose target is gone is dropped.</summary>
        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in live.ToArray())
            {
                if (tween.killed || tween.target.destroyed) { live.Remove(tween); continue; }
                tween.elapsed += deltaTime;
                float t = tween.duration <= 0f ? 1f : Mathf.Clamp(tween.elapsed / tween.duration, 0f, 1f);
                tween.target.position = tween.from + (tween.to - tween.from) * tween.Shape(t);
                if (t >= 1f) live.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var tween = new Tweener { target = target, from = target.position, to = endValue, duration = duration };
            DOTween.Add(tween);
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween where it is; on a null tween it does nothing.</summary>
        public static void Kill(this Tween tween)
        {
            if (tween != null) tween.killed = true;
        }
    }
}

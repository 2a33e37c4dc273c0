// Stand-in for the DOTween library (not served by NuGet): a tween sets its end value at once; a sequence runs its parts as they are added.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, Flash }
    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal static readonly List<Tween> looping = new List<Tween>();
        internal Action applyEnd, applyStart;
        internal object target;
        internal bool infinite;
        public bool IsKilled { get; private set; }

        internal void SetLoopsCore(int loops, LoopType type)
        {
            if (IsKilled) return;
            if (loops < 0 && !infinite)
            {
                infinite = true;
                looping.Add(this);
            }
            else if (loops > 0 && loops % 2 == 0 && type == LoopType.Yoyo) applyStart?.Invoke();
        }
        internal void Restart()
        {
            applyStart?.Invoke();
            applyEnd?.Invoke();
        }
        public void Kill()
        {
            if (IsKilled) return;
            IsKilled = true;
            looping.Remove(this);
        }
    }

    public class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();
        internal Sequence()
        {
            applyEnd = () => parts.ForEach(p => p.applyEnd?.Invoke());
            applyStart = () =>
            {
                for (int i = parts.Count - 1; i >= 0; i--) parts[i].applyStart?.Invoke();
            };
        }
        public Sequence Append(Tween t)
        {
            parts.Add(t);
            return this;
        }
        /// <summary>
        /// The position is ignored and the part is added at the end, whereas DOTween starts it at
        /// that time within the sequence.
        /// </summary>
        public Sequence Insert(float atPosition, Tween t)
        {
            parts.Add(t);
            return this;
        }
        /// <summary>
        /// Adds no delay, unlike DOTween, which adds a wait of that length.
        /// </summary>
        public Sequence AppendInterval(float interval) => this;
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();

        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end)
        {
            T start = get();
            var t = new Tweener { target = target, applyEnd = () => set(end), applyStart = () => set(start) };
            set(end);
            return t;
        }

        internal static int ForTarget(object target, Action<Tween> action)
        {
            List<Tween> list = Tween.looping.FindAll(t => Equals(t.target, target));
            list.ForEach(action);
            return list.Count;
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease is ignored; DOTween uses it to shape the tween's curve.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.SetLoopsCore(loops, loopType);
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) => DOTween.Make(t, () => t.localScale, v => t.localScale = v, endValue);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScaleX(this Transform t, float endValue, float duration) => DOTween.Make(t, () => t.localScale.x, x => t.localScale = new Vector3(x, t.localScale.y, t.localScale.z), endValue);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) => DOTween.Make(t, () => t.localPosition.x, x => t.localPosition = new Vector3(Snap(x, snapping), t.localPosition.y, t.localPosition.z), endValue);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) => DOTween.Make(t, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, Snap(y, snapping), t.localPosition.z), endValue);
        static float Snap(float v, bool snapping) => snapping ? (float)Math.Round(v) : v;

        /// <summary>
        /// Kills only the tweens looping forever on this target; DOTween kills every tween on it.
        /// </summary>
        public static int DOKill(this Component target) => DOTween.ForTarget(target, t => t.Kill());
        public static int DORestart(this Component target, bool includeDelay = true) => DOTween.ForTarget(target, t => t.Restart());
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic g, float endValue, float duration) => DOTween.Make(g, () => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), endValue);
        public static Tweener DOColor(this Graphic g, Color endValue, float duration) => DOTween.Make(g, () => g.color, c => g.color = c, endValue);
        public static Tweener DOFillAmount(this Image i, float endValue, float duration) => DOTween.Make(i, () => i.fillAmount, v => i.fillAmount = v, endValue);
        public static Tweener DOSizeDelta(this RectTransform r, Vector2 endValue, float duration, bool snapping = false) => DOTween.Make(r, () => r.sizeDelta, v => r.sizeDelta = v, endValue);
    }
}

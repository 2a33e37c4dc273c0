// Stand-in for the DOTween library (not served by NuGet): a tween sets its end value at once, then runs its callbacks; a sequence runs its parts as they are added.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Unset, Linear, OutQuad, Flash }
    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal static readonly List<Tween> looping = new List<Tween>();
        internal TweenCallback onComplete;
        internal Action applyEnd, applyStart;
        internal object target;
        internal bool infinite;
        public bool IsKilled { get; private set; }
        public float Duration { get; internal set; }
        public Ease EaseType { get; internal set; } = Ease.OutQuad;

        internal void Run(TweenCallback cb)
        {
            if (!IsKilled) cb?.Invoke();
        }
        internal void AddOnComplete(TweenCallback cb)
        {
            if (infinite || IsKilled) onComplete += cb;
            else cb?.Invoke();
        }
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
        public void Kill(bool complete = false)
        {
            if (IsKilled) return;
            if (complete) onComplete?.Invoke();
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
            Duration += t.Duration;
            return this;
        }
        public Sequence Insert(float atPosition, Tween t)
        {
            parts.Add(t);
            Duration = Math.Max(Duration, atPosition + t.Duration);
            return this;
        }
        public Sequence AppendInterval(float interval)
        {
            Duration += interval;
            return this;
        }
        public Sequence AppendCallback(TweenCallback callback)
        {
            Run(callback);
            return this;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();

        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration)
        {
            T start = get();
            var t = new Tweener { target = target, Duration = duration, applyEnd = () => set(end), applyStart = () => set(start) };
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
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.EaseType = ease;
            return t;
        }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.SetLoopsCore(loops, loopType);
            return t;
        }
        public static T SetDelay<T>(this T t, float delay) where T : Tween => t;
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.AddOnComplete(action);
            return t;
        }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.Run(action);
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween => t;
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) => DOTween.Make(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScaleX(this Transform t, float endValue, float duration) => DOTween.Make(t, () => t.localScale.x, x => t.localScale = new Vector3(x, t.localScale.y, t.localScale.z), endValue, duration);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) => DOTween.Make(t, () => t.localPosition.x, x => t.localPosition = new Vector3(Snap(x, snapping), t.localPosition.y, t.localPosition.z), endValue, duration);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) => DOTween.Make(t, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, Snap(y, snapping), t.localPosition.z), endValue, duration);
        static float Snap(float v, bool snapping) => snapping ? (float)Math.Round(v) : v;

        public static int DOKill(this Component target, bool complete = false) => DOTween.ForTarget(target, t => t.Kill(complete));
        public static int DORestart(this Component target, bool includeDelay = true) => DOTween.ForTarget(target, t => t.Restart());
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic g, float endValue, float duration) => DOTween.Make(g, () => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), endValue, duration);
        public static Tweener DOColor(this Graphic g, Color endValue, float duration) => DOTween.Make(g, () => g.color, c => g.color = c, endValue, duration);
        public static Tweener DOFillAmount(this Image i, float endValue, float duration) => DOTween.Make(i, () => i.fillAmount, v => i.fillAmount = v, endValue, duration);
        public static Tweener DOSizeDelta(this RectTransform r, Vector2 endValue, float duration, bool snapping = false) => DOTween.Make(r, () => r.sizeDelta, v => r.sizeDelta = v, endValue, duration);
    }
}

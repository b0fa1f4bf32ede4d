// Stand-in for DOTween (DG.Tweening): tweens that really interpolate (DOTween's eases or a curve,
// delays, loops) and advance with the engine's frames; sequences of tweens and intervals; the
// onUpdate, onComplete and onKill callbacks; Kill by target; the transform, fade and RectTransform
// shortcuts. Only what the game's code calls.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Plugins.Options
{
    /// <summary>
    /// Empty here, unlike DOTween's option structs, which hold settings such as snapping and the
    /// axis constraint.
    /// </summary>
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct ColorOptions { }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        readonly DOGetter<T1> getter;
        readonly DOSetter<T1> setter;
        readonly Func<T1, T2, float, T1> lerp;
        public T1 startValue;
        public T2 endValue;
        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T2, float, T1> lerp)
        {
            this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration; this.lerp = lerp;
        }
        internal override void Startup() { startValue = getter(); }
        internal override void Apply(float t) { setter(lerp(startValue, endValue, t)); }
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }

    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public abstract class Tween
    {
        public TweenCallback onUpdate, onComplete, onKill;
        public object target;
        public object id;
        internal float duration, delay, position, delayed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease easeType = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal bool playing = true, complete, killed, started;
        internal Sequence sequence;

        internal virtual void Startup() { }
        internal virtual void Apply(float t) { }
        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        /// <summary>Puts the tween at pos seconds after its delay, firing the callbacks it passes.</summary>
        internal virtual void Render(float pos)
        {
            if (killed) return;
            if (!started) { started = true; Startup(); }
            bool done = pos >= FullDuration;
            position = done ? FullDuration : pos;
            float frac = 1f;
            if (duration > 0f && !done)
            {
                int loop = (int)(position / duration);
                frac = (position - loop * duration) / duration;
                // Only Yoyo is handled, so Incremental loops replay like Restart in this stub; in
                // DOTween each Incremental loop adds the start-to-end change again.
                if (loopType == LoopType.Yoyo && loop % 2 == 1) frac = 1f - frac;
            }
            else if (loopType == LoopType.Yoyo && loops % 2 == 0) frac = 0f;
            Apply(Evaluate(frac));
            if (onUpdate != null) onUpdate();
            if (done && !complete)
            {
                complete = true;
                playing = false;
                if (onComplete != null) onComplete();
                if (sequence == null) Kill();
            }
        }

        internal void Tick(float dt)
        {
            if (killed || !playing || complete) return;
            if (delayed < delay) { delayed += dt; if (delayed < delay) return; dt = delayed - delay; }
            Render(position + dt);
        }

        float Evaluate(float t)
        {
            if (easeCurve != null)
            {
                Keyframe[] k = easeCurve.keys;
                return easeCurve.Evaluate(t * (k != null && k.Length > 0 ? k[k.Length - 1].time : 1f));
            }
            return EaseValue(easeType, t);
        }

        internal static float EaseValue(Ease e, float t)
        {
            const float s = 1.70158f, s2 = s * 1.525f;
            float p = Mathf.PI;
            switch (e)
            {
                // The Flash eases are plain linear in this stub, unlike DOTween, where they flash
                // back and forth between the start and end values.
                case Ease.Linear: case Ease.Flash: case Ease.InFlash: case Ease.OutFlash: case Ease.InOutFlash: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * p / 2f);
                case Ease.OutSine: return Mathf.Sin(t * p / 2f);
                case Ease.InOutSine: return -(Mathf.Cos(p * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.Unset: case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(-2f * t + 2f, 2f) / 2f;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - Mathf.Pow(1f - t, 3f);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1f - Mathf.Pow(1f - t, 4f);
                case Ease.InOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 4f) / 2f;
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: return 1f - Mathf.Pow(1f - t, 5f);
                case Ease.InOutQuint: return t < 0.5f ? 16f * t * t * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 5f) / 2f;
                case Ease.InExpo: return t == 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
                case Ease.OutExpo: return t == 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
                case Ease.InOutExpo: return t == 0f || t == 1f ? t : t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
                case Ease.InCirc: return 1f - Mathf.Sqrt(1f - t * t);
                case Ease.OutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc: return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - Mathf.Pow(-2f * t + 2f, 2f)) + 1f) / 2f;
                case Ease.InElastic: return t == 0f || t == 1f ? t : -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((t * 10f - 10.75f) * 2f * p / 3f);
                case Ease.OutElastic: return t == 0f || t == 1f ? t : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * 2f * p / 3f) + 1f;
                case Ease.InOutElastic:
                    if (t == 0f || t == 1f) return t;
                    return t < 0.5f ? -(Mathf.Pow(2f, 20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * 2f * p / 4.5f)) / 2f
                        : Mathf.Pow(2f, -20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * 2f * p / 4.5f) / 2f + 1f;
                case Ease.InBack: return (s + 1f) * t * t * t - s * t * t;
                case Ease.OutBack: return 1f + (s + 1f) * Mathf.Pow(t - 1f, 3f) + s * Mathf.Pow(t - 1f, 2f);
                case Ease.InOutBack:
                    return t < 0.5f ? Mathf.Pow(2f * t, 2f) * ((s2 + 1f) * 2f * t - s2) / 2f
                        : (Mathf.Pow(2f * t - 2f, 2f) * ((s2 + 1f) * (t * 2f - 2f) + s2) + 2f) / 2f;
                case Ease.InBounce: return 1f - Bounce(1f - t);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
                case Ease.INTERNAL_Zero: return 1f;
                default: return t;
            }
        }

        static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d; return n * t * t + 0.984375f;
        }

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && !this.complete) Render(FullDuration);
            killed = true;
            playing = false;
            DOTween.tweens.Remove(this);
            if (onKill != null) onKill();
        }
    }

    public class Tweener : Tween { }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        /// <summary>
        /// An ease set on a sequence has no effect in this stub, because its children are rendered
        /// from the raw position; in DOTween a sequence's ease shapes its whole timeline.
        /// </summary>
        internal Sequence() { easeType = Ease.Linear; }

        internal void Add(float at, Tween t)
        {
            if (t != null)
            {
                DOTween.tweens.Remove(t);
                t.sequence = this;
                items.Add(new KeyValuePair<float, Tween>(at, t));
            }
            duration = Mathf.Max(duration, at + (t == null ? 0f : t.delay + t.FullDuration));
        }
        internal void AddInterval(float interval) { duration += interval; }

        internal override void Render(float pos)
        {
            if (killed) return;
            // Each loop replays the children forward from the start, whatever the loop type,
            // unlike DOTween, where a Yoyo sequence plays them backward on every other loop.
            float local = duration > 0f && loops != 1 && pos < FullDuration ? pos % duration : Mathf.Min(pos, duration);
            foreach (KeyValuePair<float, Tween> i in items)
            {
                float childPos = local - i.Key - i.Value.delay;
                if (childPos >= 0f && (!i.Value.complete || childPos < i.Value.FullDuration)) i.Value.Render(childPos);
            }
            base.Render(pos);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        public static Ease defaultEaseType = Ease.OutQuad;

        static DOTween()
        {
            Host.OnReset += () => tweens.Clear();
            Host.OnUpdate += () =>
            {
                foreach (Tween t in tweens.ToArray())
                {
                    UnityEngine.Object o = t.target as UnityEngine.Object;
                    if (!ReferenceEquals(o, null) && o == null) { t.killed = true; tweens.Remove(t); continue; }
                    Host.Guard(() => t.Tick(Time.deltaTime));
                }
            };
        }

        internal static T Add<T>(T t, object target) where T : Tween
        {
            t.target = target;
            t.easeType = defaultEaseType;
            tweens.Add(t);
            return t;
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            tweens.Add(s);
            return s;
        }

        /// <summary>A tween that hands its eased progress (0 to 1) to apply.</summary>
        internal static Tweener Custom(object target, float duration, Action<float> apply)
        {
            return Add(new TweenerCore<float, float, FloatOptions>(() => 0f, k => apply(k), 1f, duration, (a, b, t) => t), target);
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t), null);
        }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vector(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, Vector3.LerpUnclamped), target);
        }

        internal static TweenerCore<Color, Color, ColorOptions> Alpha(object target, DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<Color, Color, ColorOptions>(getter, setter, new Color(0, 0, 0, endValue), duration,
                (a, b, t) => new Color(a.r, a.g, a.b, a.a + (b.a - a.a) * t)), target);
        }

        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            // Only the target is compared, unlike DOTween, whose Kill also matches tweens by their
            // id.
            foreach (Tween t in tweens.ToArray()) if (t.target == target) { t.Kill(complete); n++; }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.easeType = ease; t.easeCurve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.easeCurve = curve; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.duration, t); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.AddInterval(interval); return s; }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
        public static bool IsPlaying(this Tween t) { return t.playing && !t.killed; }
        public static void Restart(this Tween t)
        {
            t.complete = false; t.position = 0f; t.delayed = 0f; t.playing = true; t.Render(0f);
            if (!t.killed && t.sequence == null && !DOTween.tweens.Contains(t)) DOTween.tweens.Add(t);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here and in every shortcut below that takes it, whereas DOTween
        /// rounds the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Vector(target, () => target.position, x => target.position = x, endValue, duration);
        }
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Vector(target, () => target.localPosition, x => target.localPosition = x, endValue, duration);
        }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Vector(target, () => target.localScale, x => target.localScale = x, endValue, duration);
        }
        public static Tweener DOScale(this Transform target, float endValue, float duration) { return target.DOScale(Vector3.one * endValue, duration); }
        /// <summary>
        /// mode is ignored and the Euler angles are lerped directly, so the turn can go the long
        /// way round; DOTween's Fast mode takes the shortest rotation.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Vector(target, () => target.eulerAngles, x => target.eulerAngles = x, endValue, duration);
        }
        /// <summary>Moves through the way points (from where it is) at an even speed along the path.</summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration)
        {
            Vector3[] points = null;
            return DOTween.Custom(target, duration, k =>
            {
                if (points == null) { points = new Vector3[path.Length + 1]; points[0] = target.localPosition; path.CopyTo(points, 1); }
                float total = 0f;
                for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
                float at = k * total;
                for (int i = 1; i < points.Length; i++)
                {
                    float len = Vector3.Distance(points[i - 1], points[i]);
                    if (at <= len || i == points.Length - 1) { target.localPosition = Vector3.LerpUnclamped(points[i - 1], points[i], len > 0f ? at / len : 1f); return; }
                    at -= len;
                }
            });
        }
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return DOTween.Alpha(target, () => target.color, x => target.color = x, endValue, duration);
        }
    }

    public static class DOTweenModuleUI
    {
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.Alpha(target, () => target.color, x => target.color = x, endValue, duration);
        }
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Text target, float endValue, float duration)
        {
            return DOTween.Alpha(target, () => target.color, x => target.color = x, endValue, duration);
        }

        static Tweener V2(RectTransform t, DOGetter<Vector2> get, DOSetter<Vector2> set, Vector2 end, float duration)
        {
            return DOTween.Add(new TweenerCore<Vector2, Vector2, VectorOptions>(get, set, end, duration, Vector2.LerpUnclamped), t);
        }
        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) { return V2(t, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration); }
        /// <summary>
        /// Both axes are tweened, the other one toward its value at this call, unlike DOTween,
        /// which constrains the tween to the named axis and leaves the other free; the other
        /// single-axis shortcuts here work the same way.
        /// </summary>
        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false) { return V2(t, () => t.anchoredPosition, v => t.anchoredPosition = v, new Vector2(endValue, t.anchoredPosition.y), duration); }
        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false) { return V2(t, () => t.anchoredPosition, v => t.anchoredPosition = v, new Vector2(t.anchoredPosition.x, endValue), duration); }
        public static Tweener DOAnchorPos3D(this RectTransform t, Vector3 endValue, float duration, bool snapping = false) { return DOTween.Vector(t, () => t.anchoredPosition3D, v => t.anchoredPosition3D = v, endValue, duration); }
        public static Tweener DOAnchorPos3DX(this RectTransform t, float endValue, float duration, bool snapping = false) { Vector3 p = t.anchoredPosition3D; p.x = endValue; return t.DOAnchorPos3D(p, duration); }
        public static Tweener DOAnchorPos3DY(this RectTransform t, float endValue, float duration, bool snapping = false) { Vector3 p = t.anchoredPosition3D; p.y = endValue; return t.DOAnchorPos3D(p, duration); }
        public static Tweener DOAnchorPos3DZ(this RectTransform t, float endValue, float duration, bool snapping = false) { Vector3 p = t.anchoredPosition3D; p.z = endValue; return t.DOAnchorPos3D(p, duration); }
        public static Tweener DOAnchorMax(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) { return V2(t, () => t.anchorMax, v => t.anchorMax = v, endValue, duration); }
        public static Tweener DOAnchorMin(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) { return V2(t, () => t.anchorMin, v => t.anchorMin = v, endValue, duration); }
        public static Tweener DOPivot(this RectTransform t, Vector2 endValue, float duration) { return V2(t, () => t.pivot, v => t.pivot = v, endValue, duration); }
        public static Tweener DOPivotX(this RectTransform t, float endValue, float duration) { return t.DOPivot(new Vector2(endValue, t.pivot.y), duration); }
        public static Tweener DOPivotY(this RectTransform t, float endValue, float duration) { return t.DOPivot(new Vector2(t.pivot.x, endValue), duration); }
        public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) { return V2(t, () => t.sizeDelta, v => t.sizeDelta = v, endValue, duration); }

        /// <summary>Swings about where it is by punch, vibrato times, dying out, and ends where it began.</summary>
        public static Tweener DOPunchAnchorPos(this RectTransform t, Vector2 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            Vector2 start = t.anchoredPosition;
            return DOTween.Custom(t, duration, k => t.anchoredPosition = start + punch * (Mathf.Sin(k * vibrato * Mathf.PI) * (1f - k)));
        }
        /// <summary>Jumps to random points within strength of where it is (less and less with fadeOut), and ends where it began.</summary>
        public static Tweener DOShakeAnchorPos(this RectTransform t, float duration, Vector2 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector2 start = t.anchoredPosition;
            return DOTween.Custom(t, duration, k =>
            {
                float s = k >= 1f ? 0f : fadeOut ? 1f - k : 1f;
                t.anchoredPosition = start + Vector2.Scale(strength, new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * s;
            }).SetEase(Ease.Linear);
        }
        public static Tweener DOShakeAnchorPos(this RectTransform t, float duration, float strength = 100f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return t.DOShakeAnchorPos(duration, new Vector2(strength, strength), vibrato, randomness, snapping, fadeOut);
        }
        /// <summary>Moves to endValue in numJumps hops of jumpPower height.</summary>
        public static Sequence DOJumpAnchorPos(this RectTransform t, Vector2 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector2 start = t.anchoredPosition;
            Tweener hop = DOTween.Custom(t, duration, k => t.anchoredPosition = Vector2.LerpUnclamped(start, endValue, k) + new Vector2(0, jumpPower * Mathf.Abs(Mathf.Sin(k * numJumps * Mathf.PI)))).SetEase(Ease.Linear);
            Sequence s = DOTween.Sequence();
            s.target = t;
            return s.Append(hop);
        }
    }
}

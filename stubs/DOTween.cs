// Stand-in for DOTween, so that the game's scripts run outside the engine. Tweens really run on the
// frame loop's game clock: a tween reads its start value when it starts (after its delay), reaches its
// end value after its duration, then runs OnComplete. A tween put into a sequence plays only as part
// of it, its own callbacks included.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// Lists only part of DOTween's eases; the library's own enum has many more, such as its expo
    /// and bounce curves.
    /// </summary>
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InOutQuad,
        OutCubic,
        InCirc,
        OutCirc,
        InOutSine,
        InBack,
        OutBack,
        OutElastic
    }

    /// <summary>
    /// DOTween's RotateMode also has WorldAxisAdd and LocalAxisAdd, which do not exist here.
    /// </summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public abstract class Tween
    {
        internal float _delay;
        internal float _duration;
        internal Ease _ease = Ease.OutQuad;
        internal Action _onStart;
        internal Action _onUpdate;
        internal Action _onComplete;
        internal Object _target;
        private float _elapsed;
        private bool _started;
        internal bool _completed;

        internal float Length => _delay + _duration;

        protected Tween()
        {
            DOTween.Playing.Add(this);
        }

        internal void Advance(float deltaTime) => Goto(_elapsed + deltaTime);

        /// <summary>Moves to a time counted from the tween's own beginning, its delay included.</summary>
        internal void Goto(float time)
        {
            _elapsed = time;
            if (_completed || time < _delay) return;
            if (!_started)
            {
                _started = true;
                Begin();
                _onStart?.Invoke();
            }

            var tempProgress = _duration <= 0f ? 1f : Math.Min(1f, (time - _delay) / _duration);
            Apply(tempProgress);
            _onUpdate?.Invoke();
            if (tempProgress < 1f) return;
            _completed = true;
            _onComplete?.Invoke();
        }

        protected virtual void Begin() { }
        protected abstract void Apply(float progress);

        internal static float Evaluate(Ease ease, float t)
        {
            const float tempBack = 1.70158f;
            switch (ease)
            {
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 2) / 2f;
                case Ease.OutCubic: return 1f - (float)Math.Pow(1f - t, 3);
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
                case Ease.InBack: return (tempBack + 1f) * t * t * t - tempBack * t * t;
                case Ease.OutBack: return 1f + (tempBack + 1f) * (float)Math.Pow(t - 1f, 3) + tempBack * (t - 1f) * (t - 1f);
                case Ease.OutElastic:
                    return t <= 0f || t >= 1f ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                default: return t;
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly Action _begin;
        private readonly Action<float> _apply;

        internal Tweener(Object target, float duration, Action begin, Action<float> apply)
        {
            _target = target;
            _duration = duration;
            _begin = begin;
            _apply = apply;
        }

        protected override void Begin() => _begin?.Invoke();

        protected override void Apply(float progress)
        {
            if (_target is null || _target) _apply?.Invoke(Evaluate(_ease, progress));
        }
    }

    public class Sequence : Tween
    {
        private readonly List<(float Time, Tween Tween, Action Callback)> _items = new List<(float, Tween, Action)>();
        private readonly HashSet<int> _firedCallbacks = new HashSet<int>();
        private float _lastInsertTime;

        public Sequence Append(Tween tween) => Insert(_duration, tween, null);
        public Sequence Join(Tween tween) => Insert(_lastInsertTime, tween, null);
        public Sequence AppendCallback(Action callback) => Insert(_duration, null, callback);

        private Sequence Insert(float time, Tween tween, Action callback)
        {
            DOTween.Playing.Remove(tween);
            _items.Add((time, tween, callback));
            _lastInsertTime = time;
            _duration = Math.Max(_duration, time + (tween?.Length ?? 0f));
            return this;
        }

        /// <summary>The sequence's ease bends its whole timeline; its tweens play at the bent time.</summary>
        protected override void Apply(float progress)
        {
            var tempTime = Math.Clamp(Evaluate(_ease, progress), 0f, 1f) * _duration;
            if (progress >= 1f) tempTime = _duration;
            for (var i = 0; i < _items.Count; i++)
            {
                var (tempStart, tempTween, tempCallback) = _items[i];
                if (tempTime < tempStart) continue;
                if (tempTween != null) tempTween.Goto(tempTime - tempStart);
                else if (_firedCallbacks.Add(i)) tempCallback();
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> Playing = new List<Tween>();

        /// <summary>A sequence eases its timeline linearly unless told otherwise; a tween's own ease is OutQuad.</summary>
        public static Sequence Sequence() => new Sequence { _ease = Ease.Linear };

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            var tempStart = 0f;
            return new Tweener(null, duration, () => tempStart = getter(), t => setter(tempStart + (endValue - tempStart) * t));
        }

        /// <summary>Advances every playing tween; one whose target was destroyed is dropped, as in DOTween's safe mode.</summary>
        internal static void Update(float deltaTime)
        {
            foreach (var tempTween in Playing.ToArray())
            {
                if (!(tempTween._target is null) && !tempTween._target) Playing.Remove(tempTween);
                else tempTween.Advance(deltaTime);
            }

            Playing.RemoveAll(item => item._completed);
        }

        internal static void KillAll() => Playing.Clear();
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, Action callback) => new Tweener(null, delay, null, null) { _onComplete = callback };
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween._ease = ease;
            return tween;
        }

        public static T SetDelay<T>(this T tween, float delay) where T : Tween
        {
            tween._delay = delay;
            return tween;
        }

        public static T OnStart<T>(this T tween, Action action) where T : Tween
        {
            tween._onStart = action;
            return tween;
        }

        public static T OnUpdate<T>(this T tween, Action action) where T : Tween
        {
            tween._onUpdate = action;
            return tween;
        }

        public static T OnComplete<T>(this T tween, Action action) where T : Tween
        {
            tween._onComplete = action;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// One generator with a fixed seed serves every shake, so each run repeats the same offsets
        /// in the same order; DOTween draws its shake directions from Unity's random generator.
        /// </summary>
        private static readonly System.Random _shakeRandom = new System.Random(0);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var tempStart = Vector3.zero;
            return new Tweener(target, duration, () => tempStart = target.position, t => target.position = Vector3.LerpUnclamped(tempStart, endValue, t));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            var tempStart = 0f;
            return new Tweener(target, duration, () => tempStart = target.position.x,
                t => target.position = new Vector3(tempStart + (endValue - tempStart) * t, target.position.y, target.position.z));
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            var tempStart = 0f;
            return new Tweener(target, duration, () => tempStart = target.position.y,
                t => target.position = new Vector3(target.position.x, tempStart + (endValue - tempStart) * t, target.position.z));
        }

        /// <summary>Moves to endValue along numJumps arcs of jumpPower height.</summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            // Builds one Tweener, so its ease bends the forward move and the arcs together;
            // DOTween's own DOJump returns a Sequence rather than a Tweener.
            var tempStart = Vector3.zero;
            return new Tweener(target, duration, () => tempStart = target.position, t =>
            {
                var tempArc = t * numJumps - (float)Math.Floor(t * numJumps);
                target.position = Vector3.LerpUnclamped(tempStart, endValue, t) + new Vector3(0f, jumpPower * Mathf.Sin(Mathf.PI * tempArc));
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var tempStart = Vector3.zero;
            return new Tweener(target, duration, () => tempStart = target.localScale, t => target.localScale = Vector3.LerpUnclamped(tempStart, endValue, t));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(Vector3.one * endValue, duration);

        /// <summary>Fast turns each angle the shortest way, within half a turn; FastBeyond360 turns by the difference as given.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var tempStart = Vector3.zero;
            var tempChange = Vector3.zero;
            return new Tweener(target, duration, () =>
                {
                    tempStart = target.rotation.eulerAngles;
                    tempChange = endValue - tempStart;
                    if (mode == RotateMode.Fast) tempChange = new Vector3(Shortest(tempChange.x), Shortest(tempChange.y), Shortest(tempChange.z));
                },
                t =>
                {
                    var tempAngles = tempStart + tempChange * t;
                    target.rotation = Quaternion.Euler(tempAngles.x, tempAngles.y, tempAngles.z);
                });
        }

        private static float Shortest(float angle)
        {
            angle %= 360f;
            return angle > 180f ? angle - 360f : angle < -180f ? angle + 360f : angle;
        }

        /// <summary>Shakes around the start position with a strength that fades out, ending where it began.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f)
        {
            var tempStart = Vector3.zero;
            return new Tweener(target, duration, () => tempStart = target.position, t =>
            {
                var tempStrength = strength * (1f - t);
                target.position = tempStart + new Vector3(((float)_shakeRandom.NextDouble() * 2f - 1f) * tempStrength, ((float)_shakeRandom.NextDouble() * 2f - 1f) * tempStrength);
            }).SetEase(Ease.Linear);
        }
    }
}

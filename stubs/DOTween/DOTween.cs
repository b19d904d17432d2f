// Stand-in for DOTween (DG.Tweening): not its code. A small working tween engine with the calls the
// game makes, stepped by the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        Linear,
        OutBack,
        InBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        Fast
    }

    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Takes its start value when its delay is over, then moves to the end value over its duration
    /// with its ease, loop after loop. OnComplete runs once after the last loop, never for an
    /// endless tween or a killed one.
    /// </summary>
    public class Tween
    {
        internal readonly Transform target;
        readonly Func<Action<float>> setup;
        readonly float duration;
        Action<float> apply;
        float delay, elapsed;
        int loops = 1;
        LoopType loopType;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;
        internal bool killed;

        /// <summary>
        /// The setup reads the start value and returns what sets the value at a progress, where
        /// 0 is the start, 1 the end, and 1 more for each Incremental loop done.
        /// </summary>
        internal Tween(Transform target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal void Step(float dt)
        {
            elapsed += dt;
            if (elapsed < delay - 1e-6f)
            {
                return;
            }
            if (apply == null)
            {
                apply = setup();
            }
            float t = elapsed - delay;
            int loop = duration <= 0f ? int.MaxValue : (int)Math.Floor(t / duration + 1e-5);
            if (loops >= 0 && loop >= loops)
            {
                Apply(Math.Max(loops, 1) - 1, 1f);
                killed = true;
                onComplete?.Invoke();
                return;
            }
            Apply(loop, Math.Min(1f, t / duration - loop));
        }

        void Apply(int loop, float f)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                apply(Eased(1f - f));
            }
            else if (loopType == LoopType.Incremental)
            {
                apply(loop + Eased(f));
            }
            else
            {
                apply(Eased(f));
            }
        }

        float Eased(float t)
        {
            const float c1 = 1.70158f;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutBack:
                    return 1f + (c1 + 1f) * (t - 1f) * (t - 1f) * (t - 1f) + c1 * (t - 1f) * (t - 1f);
                case Ease.InBack:
                    return (c1 + 1f) * t * t * t - c1 * t * t;
                default:
                    return t * (2f - t);
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// Tweens the alpha of the colour that the getter reads and the setter writes.
        /// </summary>
        public static Tween ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Add(new Tween(null, duration, () =>
            {
                float from = getter().a;
                return p =>
                {
                    Color c = getter();
                    c.a = from + (endValue - from) * p;
                    setter(c);
                };
            }));
        }

        internal static Tween Add(Tween tween)
        {
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Advances every tween by one frame.
        /// </summary>
        internal static void Update(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.target != null && t.target.gameObject.destroyed)
                {
                    t.killed = true;
                }
                if (!t.killed)
                {
                    t.Step(dt);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static int Kill(Transform target)
        {
            int count = 0;
            foreach (Tween t in tweens)
            {
                if (t.target == target && !t.killed)
                {
                    t.killed = true;
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Kills the tweens of destroyed objects and those with no target, on a scene load.
        /// </summary>
        internal static void KillOrphans()
        {
            foreach (Tween t in tweens)
            {
                t.killed |= t.target == null || t.target.gameObject.destroyed;
            }
            tweens.RemoveAll(t => t.killed);
        }

        internal static void KillAll()
        {
            tweens.Clear();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform t, float endValue, float duration)
        {
            return Vector(t, duration, () => t.localScale, v => t.localScale = v, new Vector3(endValue, endValue, endValue));
        }

        public static Tween DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return Vector(t, duration, () => t.localPosition, v => t.localPosition = v, endValue);
        }

        public static Tween DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return Vector(t, duration, () => t.localPosition, v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), new Vector3(endValue, 0f, 0f));
        }

        public static Tween DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return Vector(t, duration, () => t.localPosition, v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0f, endValue, 0f));
        }

        /// <summary>
        /// Fast mode turns each axis the short way round.
        /// </summary>
        public static Tween DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(new Tween(t, duration, () =>
            {
                Vector3 from = t.localEulerAngles;
                Vector3 change = new Vector3(Turn(from.x, endValue.x), Turn(from.y, endValue.y), Turn(from.z, endValue.z));
                return p => t.localEulerAngles = from + change * p;
            }));
        }

        static float Turn(float from, float to)
        {
            float d = (to - from) % 360f;
            return d > 180f ? d - 360f : d <= -180f ? d + 360f : d;
        }

        /// <summary>
        /// Moves to the end point while arcing up by the jump power, numJumps times.
        /// </summary>
        public static Tween DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return DOTween.Add(new Tween(t, duration, () =>
            {
                Vector3 from = t.localPosition;
                return p =>
                {
                    float hop = p * numJumps - (float)Math.Floor(p * numJumps);
                    t.localPosition = from + (endValue - from) * p + new Vector3(0f, 4f * jumpPower * hop * (1f - hop), 0f);
                };
            }));
        }

        /// <summary>
        /// Moves about the start within the strength, vibrato times, and comes back to it.
        /// </summary>
        public static Tween DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            return DOTween.Add(new Tween(t, duration, () =>
            {
                Vector3 from = t.localPosition;
                return p => t.localPosition = from + strength * ((float)Math.Sin(2 * Math.PI * vibrato * p) * (fadeOut ? 1f - p : 1f));
            }));
        }

        /// <summary>
        /// Stops the transform's tweens where they are, without their OnComplete.
        /// </summary>
        public static int DOKill(this Transform t)
        {
            return DOTween.Kill(t);
        }

        static Tween Vector(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 endValue)
        {
            return DOTween.Add(new Tween(t, duration, () =>
            {
                Vector3 from = get();
                return p => set(from + (endValue - from) * p);
            }));
        }
    }
}

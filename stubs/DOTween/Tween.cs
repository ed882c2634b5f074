// Stands in for DOTween's Tween base (timing, loops, easing, callbacks) and its chained settings.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear exists here, while DOTween's Ease holds many curves.
    /// </summary>
    public enum Ease { Linear }

    /// <summary>
    /// DOTween's LoopType also has Incremental, which this stub lacks.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { TopDown2D }

    public abstract class Tween
    {
        internal float duration, delay, waited, elapsed;
        internal int loops = 1, done;
        internal LoopType loopType;
        internal AnimationCurve curve;
        internal bool relative, paused, nested, started, unscaled, alive = true;
        internal TweenCallback onStart, onStepComplete, onComplete;

        internal float Span
        {
            get { return duration * loops; }
        }

        internal virtual bool Dead()
        {
            return false;
        }

        internal virtual void Startup()
        {
        }

        internal abstract void Apply(float e, int loop);

        // on its own: wait out the delay, then play
        internal void Tick(float dt)
        {
            if (waited < delay)
            {
                waited += dt;
                if (waited < delay)
                    return;
                dt = waited - delay;
            }
            Goto(elapsed + dt);
        }

        internal void Complete()
        {
            Goto(Span);
        }

        // moves to a time past the delay, firing the loop ends it crosses
        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
                DOTween.Fire(onStart);
            }
            bool end = loops >= 0 && time >= Span;
            if (end)
                time = Span;
            int to = end ? loops : duration > 0f ? (int)(time / duration) : 0;
            elapsed = time;
            while (done < to)
            {
                Render(done++, duration);
                DOTween.Fire(onStepComplete);
                if (done == loops)
                {
                    alive = nested;
                    DOTween.Fire(onComplete);
                }
            }
            done = to;
            if (!end)
                Render(to, time - to * duration);
        }

        void Render(int loop, float pos)
        {
            float t = duration > 0f ? pos / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                t = 1f - t; // the way back
            // With no curve set, the stub plays linearly, whereas DOTween applies its default ease
            // (OutQuad).
            Apply(curve != null ? curve.Evaluate(t) : t, loop);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            // DOTween turns any count below -1 into -1, while this stub keeps such a count as
            // given.
            t.loops = loops == 0 ? 1 : loops; // -1 is forever
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.curve = null; // Linear, the only ease src names
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween
        {
            t.curve = curve;
            return t;
        }

        // true: plays in unscaled time, also while paused
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.relative = isRelative;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static bool IsPlaying(this Tween t)
        {
            return t.alive && !t.paused;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.paused = true;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.paused = false;
            return t;
        }
    }
}

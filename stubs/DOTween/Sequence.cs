// Stands in for DOTween's Sequence: tweens, intervals and callbacks on one timeline.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        struct Part
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
        }

        readonly List<Part> parts = new List<Part>();
        float head = -1f;
        int lastLoop;

        /// <summary>
        /// This stub offers only the three Append calls, while DOTween's Sequence also has Insert,
        /// Join, Prepend and their interval and callback forms.
        /// </summary>
        public Sequence Append(Tween t)
        {
            t.nested = true; // driven by this sequence from now on
            if (t.loops < 0)
                t.loops = 1;
            parts.Add(new Part { at = duration + t.delay, tween = t });
            duration += t.delay + t.Span;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            parts.Add(new Part { at = duration, callback = callback });
            return this;
        }

        internal override bool Dead()
        {
            return parts.Exists(p => p.tween != null && p.tween.Dead());
        }

        internal override void Apply(float e, int loop)
        {
            if (loop != lastLoop && loopType == LoopType.Restart)
            {
                // rewind, last part first, so each target gets its first start value back
                for (int i = parts.Count - 1; i >= 0; i--)
                    if (parts[i].tween != null && parts[i].tween.started)
                        parts[i].tween.Goto(0f);
                head = -1f;
            }
            lastLoop = loop;
            float prev = head, now = e * duration;
            head = now;
            bool fwd = now >= prev;
            for (int k = 0; k < parts.Count; k++)
            {
                Part p = parts[fwd ? k : parts.Count - 1 - k];
                if (p.tween == null)
                {
                    if (fwd && prev < p.at && p.at <= now)
                        DOTween.Fire(p.callback);
                }
                else if (Math.Max(prev, now) >= p.at && Math.Min(prev, now) <= p.at + p.tween.Span)
                    p.tween.Goto(Math.Min(Math.Max(now - p.at, 0f), p.tween.Span));
            }
        }
    }
}

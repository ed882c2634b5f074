// Stands in for DOTween: the static entry point and the hidden frame driver.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        /// <summary>
        /// In DOTween, Init returns an IDOTweenInit for further settings. This stub's Init returns
        /// nothing.
        /// </summary>
        public static void Init()
        {
            if (driver != null)
                return;
            GameObject go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<DOTweenComponent>();
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static void KillAll(bool complete)
        {
            List<Tween> list = tweens;
            tweens = new List<Tween>();
            foreach (Tween t in list)
            {
                if (complete && t.alive && !t.nested && t.loops >= 0 && !t.Dead())
                    Run(t, t.Complete);
                t.alive = false;
            }
            // and what the completing callbacks made
            foreach (Tween t in tweens)
                t.alive = false;
            tweens.Clear();
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Init();
            tweens.Add(t);
            return t;
        }

        internal static void Tick(float dt)
        {
            List<Tween> list = tweens;
            int n = list.Count; // tweens made during this tick start at the next
            for (int i = 0; i < n; i++)
            {
                Tween t = list[i];
                if (t.alive && !t.nested && t.Dead())
                    t.alive = false; // target destroyed
                if (t.alive && !t.nested && !t.paused)
                    Run(t, () => t.Tick(t.unscaled ? Time.unscaledDeltaTime : dt));
            }
            list.RemoveAll(t => !t.alive || t.nested);
        }

        static void Run(Tween t, Action step)
        {
            try
            {
                step();
            }
            catch (Exception e)
            {
                Debug.Log("DOTween: tween killed after error: " + e);
                t.alive = false;
            }
        }

        // safe mode: a failing callback is logged and the frame goes on
        internal static void Fire(TweenCallback callback)
        {
            try
            {
                if (callback != null)
                    callback();
            }
            catch (Exception e)
            {
                Debug.Log("DOTween: callback error: " + e);
            }
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Tick(Time.deltaTime);
        }
    }
}

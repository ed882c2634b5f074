// Stand-in for the Unity engine: components, behaviours, scripts and their coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string t)
        {
            return gameObject.CompareTag(t);
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }

        internal void Kill()
        {
            if (this is MonoBehaviour && gameObject.activeInHierarchy)
                ((MonoBehaviour)this).Deactivate(true);
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled)
                    return;
                MonoBehaviour mb = this as MonoBehaviour;
                if (!value && (object)mb != null)
                    mb.Deactivate(false);
                isEnabled = value;
                if (value && (object)mb != null && gameObject.activeInHierarchy)
                    mb.Activate();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool live;
        internal bool started;
        private List<Routine> coroutines = new List<Routine>();

        private class Routine
        {
            public string name;
            public IEnumerator body;
            public float wakeTime;
            public int frame;
            public bool stopped;
        }

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.awoken = copy.live = copy.started = false;
            copy.coroutines = new List<Routine>();
            return copy;
        }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Scene.Send(this, "Awake");
            }
            if (enabled && !live && !destroyed && gameObject.activeInHierarchy)
            {
                live = true;
                Scene.Send(this, "OnEnable");
            }
        }

        // OnDisable; deactivating or destroying the object also ends its coroutines
        internal void Deactivate(bool stopCoroutines)
        {
            if (stopCoroutines)
                coroutines.Clear();
            if (live)
            {
                live = false;
                Scene.Send(this, "OnDisable");
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Start(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = Scene.Send(this, methodName) as IEnumerator;
            return routine == null ? null : Start(routine, methodName);
        }

        private Coroutine Start(IEnumerator body, string name)
        {
            // Gives null on an inactive object, without the error Unity logs in that case.
            if (!gameObject.activeInHierarchy)
                return null;
            Routine r = new Routine { name = name, body = body, frame = Time.frameCount };
            coroutines.Add(r);
            Step(r);
            return new Coroutine();
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Routine r in coroutines.Where(r => r.name == methodName))
                r.stopped = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Routine r in coroutines)
                r.stopped = true;
        }

        // runs a coroutine to its next yield; it waits a frame, scaled seconds, or the next fixed step
        private void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log("Exception in " + GetType().Name + " coroutine: " + e);
                more = false;
            }
            // Only WaitForSeconds sets a wake time, so anything else yielded, WaitForFixedUpdate
            // or a nested Coroutine included, resumes at the next StepCoroutines pass after the
            // start frame; Unity instead waits for a yielded Coroutine to finish.
            WaitForSeconds wait = more ? r.body.Current as WaitForSeconds : null;
            r.wakeTime = wait != null ? Time.time + wait.seconds : 0f;
            if (!more)
                r.stopped = true;
        }

        internal void StepCoroutines()
        {
            foreach (Routine r in coroutines.ToList())
                if (!r.stopped && r.frame < Time.frameCount && Time.time >= r.wakeTime)
                    Step(r);
            coroutines.RemoveAll(r => r.stopped);
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForFixedUpdate
    {
    }
}

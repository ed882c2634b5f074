// Stand-in for the Unity engine: Object, GameObject and the scene that holds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public string name
        {
            get { Component c = this as Component; return (object)c != null ? c.gameObject.name : objectName; }
            set { Component c = this as Component; if ((object)c != null) c.gameObject.name = value; else objectName = value; }
        }

        // a destroyed object compares equal to null, as in the engine
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object o)
        {
            return o is Object && this == (Object)o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Takes effect at once, where Unity waits until the end of the frame: the object compares
        /// equal to null and GetComponent skips it straight away. No OnDestroy is sent, and a
        /// Transform is removed like any other component, though Unity refuses to destroy one.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject)
                ((GameObject)o).Kill();
            else if (o is Component)
                ((Component)o).Kill();
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            go.transform.root.gameObject.keep = true;
        }

        // copies a whole hierarchy with its components; references inside the copy point into the copy
        public static Object Instantiate(Object original)
        {
            Component c = original as Component;
            GameObject source = (object)c != null ? c.gameObject : (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>();
            // The copy keeps the original's name, where Unity appends "(Clone)". Every field is
            // carried over, private and unserialized ones too, where Unity copies only what it
            // serializes.
            GameObject copy = source.Copy(null, map);
            foreach (object o in map.Values)
                if (o is Component && !(o is Transform))
                    Scene.Remap(o, map);
            Scene.Ensure(copy);
            return (object)c != null ? (Object)map[c] : copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Scene.Live().SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool selfActive = true;
        internal bool asset;
        internal bool keep;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Scene.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get { return selfActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (destroyed || value == selfActive)
                return;
            if (value)
            {
                selfActive = true;
                Scene.Ensure(this);
            }
            else
            {
                Scene.Disable(this);
                selfActive = false;
            }
        }

        public bool CompareTag(string t)
        {
            return tag == t;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        private Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null)
                    AddComponent(r.type);
            // Only attaches the component. Unlike Unity, no Awake or OnEnable is sent here, even
            // on an active object, so new GameObject(...).AddComponent<T>() waits for a later
            // Scene.Ensure or EnsureAll.
            return Attach((Component)Activator.CreateInstance(type));
        }

        private Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        private Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public static GameObject Find(string name)
        {
            // Compares the whole name only, so a path such as "Parent/Child", which Unity resolves
            // through the hierarchy, finds nothing here.
            return Scene.Live().FirstOrDefault(g => g.name == name);
        }

        internal GameObject Copy(Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(name);
            go.tag = tag;
            go.layer = layer;
            go.selfActive = selfActive;
            map[this] = go;
            map[transform] = go.transform;
            go.transform.CopyFrom(transform, parent);
            foreach (Component c in components.Skip(1))
                map[c] = go.Attach(c.Clone());
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Copy(go.transform, map);
            return go;
        }

        internal void Kill()
        {
            if (destroyed)
                return;
            if (selfActive)
                Scene.Disable(this);
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Kill();
            foreach (Component c in components)
                c.destroyed = true;
            destroyed = true;
            transform.parent = null;
            Scene.objects.Remove(this);
        }
    }

    // the objects of the loaded scene, and the engine's messages to their components
    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(g => !g.asset && g.activeInHierarchy).ToList();
        }

        // the message as the engine finds it: on the most derived class that declares it, private or not
        internal static MethodInfo Find(Type type, string message)
        {
            string key = type.FullName + "." + message;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == 0);
                methods[key] = m;
            }
            return m;
        }

        internal static object Send(object target, string message)
        {
            MethodInfo m = Find(target.GetType(), message);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("Exception in " + target.GetType().Name + "." + message + ": " + e.InnerException);
                return null;
            }
        }

        // Awake and OnEnable for the components of an active hierarchy that have not had them
        internal static void Ensure(GameObject go)
        {
            if (go.asset || !go.activeInHierarchy)
                return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                mb.Activate();
            foreach (Transform child in go.transform.children.ToList())
                Ensure(child.gameObject);
        }

        internal static void EnsureAll()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList())
                Ensure(go);
        }

        internal static void Disable(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
                mb.Deactivate(true);
            foreach (Transform child in go.transform.children.ToList())
                Disable(child.gameObject);
        }

        internal static void Remap(object target, Dictionary<object, object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(target, Map(f.GetValue(target), map));
        }

        private static object Map(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null || value is string || value is Delegate || !value.GetType().IsClass)
                return value;
            if (value is Object)
                return map.TryGetValue(value, out mapped) ? mapped : value;
            if (value is Array)
            {
                Array a = (Array)((Array)value).Clone();
                for (int i = 0; i < a.Length; i++)
                    a.SetValue(Map(a.GetValue(i), map), i);
                return a;
            }
            if (value is IDictionary)
            {
                IDictionary table = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry e in (IDictionary)value)
                    table[e.Key] = Map(e.Value, map);
                return table;
            }
            if (value is IList)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object o in (IList)value)
                    list.Add(Map(o, map));
                return list;
            }
            // a plain object of the scripts (a skeleton, a state): each copy gets its own, all the way down
            if (value.GetType().Assembly != typeof(Object).Assembly)
                return value;
            object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            Remap(copy, map);
            return copy;
        }
    }
}

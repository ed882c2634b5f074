// Stand-in for the Unity engine: the frame loop, level loading, time, input, resources and saved prefs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        private static string levelToLoad;
        private static bool quit;

        // host only: builds the named scene's objects
        public static Action<string> sceneBuilder;

        public static void LoadLevel(string name)
        {
            levelToLoad = name;
        }

        public static void Quit()
        {
            Debug.Log("Application: Quit");
            quit = true;
        }

        // host only: runs one frame of the given length; false once the game has quit
        public static bool RunFrame(float seconds)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Scene.EnsureAll();
            List<Component> live = Scene.Live().SelectMany(g => g.components).ToList();
            List<MonoBehaviour> scripts = live.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour mb in scripts.Where(m => m.live && !m.started))
            {
                mb.started = true;
                Scene.Send(mb, "Start");
            }
            // Each body steps once per frame by deltaTime and never collides. Unity instead steps
            // physics at a fixed timestep, which can run several times in one frame.
            foreach (Rigidbody2D body in live.OfType<Rigidbody2D>())
                body.Simulate(Time.deltaTime);
            foreach (MonoBehaviour mb in scripts.Where(m => m.live))
                Scene.Send(mb, "Update");
            foreach (MonoBehaviour mb in scripts.Where(m => !m.destroyed))
                mb.StepCoroutines();
            Input.keys.Clear();
            if (levelToLoad != null)
            {
                string name = levelToLoad;
                levelToLoad = null;
                foreach (GameObject go in Scene.objects.Where(g => g.transform.parent == null && !g.keep && !g.asset).ToList())
                    go.Kill();
                Debug.Log("Application: LoadLevel " + name);
                sceneBuilder(name);
                Scene.EnsureAll();
            }
            return !quit;
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        // host only: the key is down in the next frame
        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        // no stick or keys are held here
        public static float GetAxis(string axis)
        {
            return 0f;
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // host only: the asset (a prefab leaves the scene, a sound clip) is served under the path
        public static void Register(string path, Object asset)
        {
            GameObject prefab = asset as GameObject;
            if (prefab != null)
                MarkAsset(prefab);
            assets[path] = asset;
        }

        private static void MarkAsset(GameObject go)
        {
            go.asset = true;
            foreach (Transform child in go.transform.children)
                MarkAsset(child.gameObject);
        }

        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs are kept only in memory for this run, while Unity's PlayerPrefs are saved to disk.
        /// </summary>
        private static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

        // host only: what is saved
        public static IDictionary<string, int> Saved
        {
            get { return prefs; }
        }

        public static int GetInt(string key)
        {
            int value;
            return prefs.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        // an editor aid: draws nothing here
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }
}

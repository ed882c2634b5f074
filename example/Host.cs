// The start: plays the engine's part. Loads LoadingScene, runs the frames and takes typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// The fixed time step for each frame, 1/30 s. Wait divides by it, so one second runs 30
    /// frames.
    /// </summary>
    public const float Frame = 1f / 30;
    /// <summary>
    /// Start sets this, and each frame's result replaces it. Once a frame returns false, Main stops
    /// reading commands.
    /// </summary>
    private static bool running;

    public static void Main()
    {
        Start();
        string line;
        float seconds;
        KeyCode key;
        // The loop ends at the end of input, when ReadLine returns null, or after a frame reports
        // that the game is no longer running.
        while (running && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so "wait   2" with extra spaces still splits into two
            // words.
            string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0)
                continue;
            // The invariant culture makes "0.5" parse on any locale. A number that fails to parse
            // falls through to the usage line.
            if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                Wait(seconds);
            else if (w[0] == "click" && w.Length >= 3)
                Click(w[1], w[2], w.Skip(3).ToArray());
            else if (w[0] == "key" && w.Length == 2 && Enum.TryParse(w[1], out key))
                Key(key);
            else if (w[0] == "show")
                Show(w.Length > 1 ? w[1] : null);
            else
                Console.WriteLine("commands: wait SECONDS | click OBJECT METHOD [ARG...] | key NAME | show [OBJECT]");
        }
    }

    // the engine starts at LoadingScene
    public static void Start()
    {
        // Register installs Scenes.Build as the scene builder and registers the prefabs, clips and
        // levels, so it must come before the first Load.
        Scenes.Register();
        running = true;
        Load("LoadingScene");
    }

    public static void Load(string scene)
    {
        Application.LoadLevel(scene);
        // One frame runs right after the load, and its result updates running.
        Step();
    }

    private static void Step()
    {
        // A false result from the frame ends the command loop in Main.
        running = Application.RunFrame(Frame);
    }

    public static void Wait(float seconds)
    {
        // The count is rounded to whole frames. 0.5 s gives 15 frames, 0.01 s rounds 0.3 down to 0
        // frames, and a negative time runs none.
        for (int i = Mathf.RoundToInt(seconds / Frame); i > 0; i--)
            Step();
    }

    public static void Key(KeyCode key)
    {
        // The press comes before the frame, so the scripts can see the key during that frame.
        Input.Press(key);
        Step();
    }

    // an active object by name, or one the scene builder made
    public static GameObject Find(string name)
    {
        // GameObject.Find returns only active objects. The Built lookup also reaches inactive
        // objects the scene builder made, and the result is null when neither finds one.
        GameObject go = GameObject.Find(name);
        if (go == null)
            Scenes.Built.TryGetValue(name, out go);
        return go;
    }

    // calls the method on the object's scripts as a button, a trigger or a tracker would, then runs a frame
    public static void Click(string name, string method, params string[] args)
    {
        GameObject go = Find(name);
        bool called = false;
        // FindObjectsOfType lists only active objects' scripts, so an inactive object found by
        // name is never clicked. An unknown name gives null, and no script matches it.
        foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.gameObject == go))
        {
            // The first method with this name and argument count wins, public or private. When
            // overloads share a count, whichever GetMethods lists first is used.
            MethodInfo m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null)
                continue;
            // This is set before the call, so a method that throws still counts as found.
            called = true;
            try
            {
                m.Invoke(mb, m.GetParameters().Select((p, i) => Arg(p.ParameterType, args[i])).ToArray());
            }
            catch (TargetInvocationException e)
            {
                // Invoke wraps an exception from the called method, so its inner message is
                // printed and the remaining scripts are still tried.
                Console.WriteLine("Exception in " + name + "." + method + ": " + e.InnerException.Message);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                // These come from Arg converting the strings before the method runs. An unknown
                // enum name raises ArgumentException.
                Console.WriteLine("bad argument for " + name + "." + method + ": " + e.Message);
            }
        }
        if (!called)
            Console.WriteLine("nothing to click: " + name + " " + method + " on an active object");
        // A frame runs even when nothing was called.
        Step();
    }

    // a number, a word, or the named object's component of the parameter's type; a callback can't be typed
    private static object Arg(Type type, string arg)
    {
        if (typeof(Delegate).IsAssignableFrom(type))
            return null;
        // The search covers every component in the scene, not just the clicked object. The first
        // with the given name and a fitting type is used, or null if none fits.
        if (typeof(Component).IsAssignableFrom(type))
            return Object.FindObjectsOfType<Component>().FirstOrDefault(c => c.name == arg && type.IsInstanceOfType(c));
        if (type.IsEnum)
            return Enum.Parse(type, arg);
        // For example, "2.5" becomes a float, "3" an int and "true" a bool. Text that can't
        // convert throws, which Click reports.
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    public static void Show(string name)
    {
        if (name != null)
        {
            // Going through Find means an inactive built object is still shown, with active False.
            GameObject go = Find(name);
            if (go == null)
                Console.WriteLine(name + ": none");
            else
                Console.WriteLine(name + ": active " + go.activeSelf + ", position " + go.transform.position
                    + ", rotation " + go.transform.eulerAngles + ", scale " + go.transform.localScale);
            return;
        }
        Console.WriteLine("Scene: " + Scenes.Current);
        foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
            Console.WriteLine("  " + label.name + ": " + label.text);
        foreach (UISprite sprite in Object.FindObjectsOfType<UISprite>())
            Console.WriteLine("  " + sprite.name + ": " + sprite.spriteName);
        foreach (tk2dTextMesh mesh in Object.FindObjectsOfType<tk2dTextMesh>())
            Console.WriteLine("  " + mesh.name + ": " + mesh.text);
        // Saved preferences are sorted by key, so the output order is stable.
        Console.WriteLine("Saved: " + string.Join(", ", PlayerPrefs.Saved.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)));
    }
}

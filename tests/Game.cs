using System;
using System.IO;
using DG.Tweening;
using UnityEngine;
using Xunit;

// the engine's state is shared: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a test in a scene of the example, as the engine loads it, and keeps what the game printed
public static class Game
{
    private static StringWriter output;

    public static string Output
    {
        get { return output.ToString(); }
    }

    // nothing saved, then the menu's first run, then the scene; a level is played at world-level
    public static void Load(string scene, int world = 1, int level = 1, int coin = 0)
    {
        // Output is null only before the first load, so scenes are registered once.
        if (output == null)
            Scenes.Register();
        output = new StringWriter();
        // A new writer for each test, so Output holds only what this test printed.
        Console.SetOut(output);
        // Prefs, sign-in and time scale are static and would carry over from an earlier test.
        PlayerPrefs.DeleteAll();
        Social.localUser.authenticated = false;
        Time.timeScale = 1;
        Host.Load("MenuScene");
        // also the tweens the old scene started in its last frame
        DOTween.KillAll(false);
        Host.Wait(0.1f);
        // Written after the menu has run, so the scene loaded next starts from them.
        GameSharedPref.SetCurrentLevel(world, level);
        GameSharedPref.SetCoin(coin);
        if (scene != "MenuScene")
            Host.Load(scene);
        // One more frame, in which the new scene's scripts run Start and a first Update.
        Host.Wait(Host.Frame);
    }

    public static T Get<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<UILabel>(name).text;
    }

    public static bool Active(string name)
    {
        // False too when a parent is inactive.
        return Host.Find(name).activeInHierarchy;
    }
}

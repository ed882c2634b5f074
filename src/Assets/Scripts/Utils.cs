/*
 * Static helpers for formatting a timer, loading a prefab from a Resources path, and turning a
 * number of seconds into rough human-readable text.
 */
using UnityEngine;
using System;

public static class Utils
{
    /// <summary>
    /// Shows only minutes and seconds as mm:ss, so hours are dropped; for example, 3725 s (1:02:05)
    /// shows as "02:05".
    /// </summary>
    public static string ConvertSecondToTimer(int second)
     {
        TimeSpan time = TimeSpan.FromSeconds(second);
        return string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
    }

    /// <summary>
    /// Names the new instance after the last path segment, so "UI/PopupVictory" becomes
    /// "PopupVictory". It then sets the active state and parents it under parent.
    /// </summary>
    public static GameObject LoadPrefab(string path, bool setActive, bool dontDetroyOnLoad, Transform parent)
    {
        GameObject go = GameObject.Instantiate(Resources.Load(path)) as GameObject;
        string[] temp = path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        go.name = temp[temp.Length - 1];
        if (dontDetroyOnLoad)
        {
            GameObject.DontDestroyOnLoad(go);
        }
        go.SetActive(setActive);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Returns a space for n == 1 and "s" otherwise, so singular results end with a trailing space,
    /// as in "1 second ".
    /// </summary>
    public static string s(int n)
    {
        if (n == 1) return " ";
        else return "s";
    }

    /// <summary>
    /// Picks the first unit whose limit the value is below, and rounds the count down. Weeks run up
    /// to 31 days and months count as 31 days. For example, 20 days (1,728,000 s) falls below
    /// 2,678,400, so it gives floor(20 / 7) = "2 weeks"; 400 days gives "1 year".
    /// </summary>
    public static string textTime(float seconds)
    {
        int t = 0;
        string text = "error";
         
        if (seconds < 0)
        {
            return "0 seconds";
        }
        else if (seconds < 60)
        {
            t = (int)Mathf.Floor(seconds);
            text = "" + t + " second" + s(t);
            return text;
        }
        else if (seconds < 3600)
        {
            t = (int)Mathf.Floor(seconds / 60);
            text = "" + t + " minute" + s(t);
            return text;
        }
        else if (seconds < 86400)
        {
            t = (int)Mathf.Floor((seconds / 60) / 60);
            text = "" + t + " hour" + s(t);
            return text;
        }
        else if (seconds < 604800)
        {
            t = (int)Mathf.Floor(((seconds / 60)/60)/24);
            text = "" + t + " day" + s(t);
            return text;
        }
        else if (seconds < 2678400)
        {
            t = (int)Mathf.Floor((((seconds / 60) / 60) / 24)/7);
            text = "" + t + " week" + s(t);
            return text;
        }
        else if (seconds < 31536000)
        {
            t = (int)Mathf.Floor((((seconds / 60) / 60) / 24)/31);
            text = "" + t + " month" + s(t);
            return text;
        } 

        t = (int)Mathf.Floor((((seconds / 60) / 60) / 24) / 365);
        text = "" + t + " year" + s(t);
        return text;        
    }
}

/*
 * Scene singleton for the level's controls. It counts the coins eaten and hides the joystick, and
 * GetSongoku searches the scene for the Songoku anew on each call.
 */
using Rooster;
using UnityEngine;

public class ControllerManager : SingletonGame<ControllerManager>
{
    // coins eaten in this level
    public int totalCoinEat;
    public GameObject joyStick;

    public void HideJoyStick()
    {
        joyStick.SetActive(false);
    }

    public static Songoku GetSongoku()
    {
        return FindObjectOfType<Songoku>();
    }
}

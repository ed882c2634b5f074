/*
 * Pause menu. Show freezes the game by setting Time.timeScale to 0, and Hide sets it back to 1.
 * The sound and music buttons flip SoundManager's flags and their own sprites together. Every exit
 * to another scene resets the time scale first, because it is global and carries over into the
 * next scene.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;


public class PopupSettings : SingletonGame<PopupSettings>
{
    public UISprite buttonMusic;
    public UISprite buttonSound;

    public TweenPosition tweenPosition;
    public TweenAlpha tweenAlpha;

    /// <summary>
    /// Syncs both button sprites with SoundManager's current state on start.
    /// </summary>
    void Start()
    {
        // if music is on show on music button
        if (SoundManager.Instance.IsMusicOn)
        {
            buttonMusic.spriteName = "on_button";
        }
        else
        {
            buttonMusic.spriteName = "off_button";
        }

        // if sound is on show on sound button
        if (SoundManager.Instance.IsSoundOn)
        {
            buttonSound.spriteName = "on_button";
        }
        else
        {
            buttonSound.spriteName = "off_button";
        }

    }

    public void Show()
    {
        Time.timeScale = 0;

        tweenPosition.Play(true);
        tweenAlpha.Play(true);
    }

    public void Hide()
    {
        Time.timeScale = 1;

        tweenPosition.PlayReverse();
        tweenAlpha.PlayReverse();
    }

    #region TAP BUTTON

    public void OnClickSound()
    {
        if (SoundManager.Instance.IsSoundOn)
        {
            buttonSound.spriteName = "off_button";
            SoundManager.Instance.SoundOff();
        }
        else
        {
            buttonSound.spriteName = "on_button";
            SoundManager.Instance.SoundOn();
        }
    }

    public void OnClickMusic()
    {
        if (SoundManager.Instance.IsMusicOn)
        {
            buttonMusic.spriteName = "off_button";
            SoundManager.Instance.MusicOff();
        }
        else
        {
            buttonMusic.spriteName = "on_button";
            SoundManager.Instance.MusicOn();
        }

        // Runs on both branches, after the flag has changed; SoundManager decides what playing
        // means when music is off.
        SoundManager.Instance.PlayMusic("play_music");
    }

    public void OnClickMenu()
    {
        Time.timeScale = 1;

        Application.LoadLevel("MenuScene");

        GoogleAnalyticManager.Instance.ReportEvent(EventCategory.ClickExitMainGame, "Time :" + Utils.ConvertSecondToTimer(LevelManager.Instance.GetTimeRemaining()) + " || Level : " + GameManager.Instance.level);
    }

    public void OnClickMap()
    {
        Time.timeScale = 1;
        Application.LoadLevel("MapScene");
    }

    public void OnClickReplay()
    {
        // The time scale is reset only if the player confirms. PopupConfirm hides itself on
        // unscaled time, so it can close while the game is paused.
        PopupConfirm.Instance.Show("Confirm", "Are you sure to restart level?", delegate ()
        {
            Time.timeScale = 1;

            GoogleAnalyticManager.Instance.ReportEvent(EventCategory.ClickRestartGame, "Level : " + GameManager.Instance.level + " || Time : " + Utils.ConvertSecondToTimer(LevelManager.Instance.GetTimeRemaining()));

            Application.LoadLevel("MainGameScene");
        });
    }

    public void OnClickExit()
    {
        // Hide first restores the time scale, so this sequence, which runs on scaled time, is not
        // frozen. HideRoot follows once tweenPosition's duration has passed.
        Hide();

        //wait for tween completed then deactive object
        Sequence seq = DOTween.Sequence();

        seq.AppendInterval(tweenPosition.duration)
           .AppendCallback(delegate ()
           {
               UIMainManager.Instance.HideRoot();
           });
    }

    #endregion
}

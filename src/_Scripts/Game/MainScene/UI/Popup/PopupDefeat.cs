/*
 * Defeat screen. Show stops the music, hides the joystick, slides the buttons in, credits the
 * coins eaten this level to the saved balance, and reports the failure. The interstitial ad waits
 * until the button slide completes, and each button loads another scene.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class PopupDefeat : SingletonGame<PopupDefeat>
{
    public UILabel txtCoin;
    public Transform panelButton;

    public void Show()
    {
        SoundManager.Instance.StopAllMusic();
        SoundManager.Instance.PlaySound("defeat");

        ControllerManager.Instance.HideJoyStick();

        panelButton.DOLocalMoveY(-300, 0.5f).OnComplete(delegate ()
        {
            AdmobManager.Instance.ShowInterstitial();
        });

        // Credits the value counted by ControllerManager during this level, and the label shows
        // the same figure.
        GameSharedPref.SetCoin(ControllerManager.Instance.totalCoinEat);
        txtCoin.text = ControllerManager.Instance.totalCoinEat.ToString();

        GoogleAnalyticManager.Instance.ReportEvent(EventCategory.LevelFail, "Level Failed : " + GameSharedPref.GetCurrentWorld() + "-" + GameSharedPref.GetCurrentLevel() + " || Coin Eat : " + ControllerManager.Instance.totalCoinEat + " || Time : " + Utils.ConvertSecondToTimer(LevelManager.Instance.GetTimeRemaining()));
    }

    public void OnClickHome()
    {
        SoundManager.Instance.PlaySound("button_click");

        Application.LoadLevel("MenuScene");
    }

    public void OnClickMap()
    {
        SoundManager.Instance.PlaySound("button_click");

        Application.LoadLevel("MapScene");
    }

    public void OnClickReplay()
    {
        SoundManager.Instance.PlaySound("button_click");

        GoogleAnalyticManager.Instance.ReportEvent(EventCategory.ClickReplayGameDefeat, "Level : " + GameManager.Instance.level);

        Application.LoadLevel("MainGameScene");
    }
}

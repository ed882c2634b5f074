/*
 * Exercises the popups over a scene: settings, which pauses by setting Time.timeScale to 0 and
 * restores 1 on each way out the tests use; the shared confirm popup with its yes and no actions;
 * and the help sign's panel. Panels slide in and out with tweens, so each check of a position or
 * the fade comes after a wait of about 0.4 s. Some checks make sure one popup still works after
 * another has been shown and closed.
 */
using Rooster;
using UnityEngine;
using Xunit;

// Settings, the confirm popup and the help sign
public class PopupTests
{
    [Fact]
    public void SettingsPausesTogglesSoundAndExitResumes()
    {
        Game.Load("MainGameScene");
        Host.Click("UIMainManager", "ShowPopupSettings");
        // Opening settings pauses at once, yet the panel still reaches y 0 during the wait while
        // the time scale is 0.
        Assert.Equal(0, Time.timeScale);
        Host.Wait(0.4f);
        Assert.Equal(0, Host.Find("PopupSettings").transform.localPosition.y);

        // The settings buttons switch the same sound and music state as the menu, each showing an
        // off sprite; music off stops the game music.
        Host.Click("PopupSettings", "OnClickSound");
        Host.Click("PopupSettings", "OnClickMusic");
        Assert.Equal("off_button", Game.Get<UISprite>("SettingsSound").spriteName);
        Assert.Equal("off_button", Game.Get<UISprite>("SettingsMusic").spriteName);
        Assert.False(SoundManager.Instance.IsSoundOn || SoundManager.Instance.IsMusicOn);
        Assert.Contains("Music stopped: play_music", Game.Output);

        // Exit resumes time before its panel closes, and the whole popup root is hidden once the
        // tween ends.
        Host.Click("PopupSettings", "OnClickExit");
        Assert.Equal(1, Time.timeScale);
        Host.Wait(0.4f);
        Assert.False(Game.Active("PopupRoot"));

        // the pause works again, and the level's other popups still show
        Host.Click("UIMainManager", "ShowPopupSettings");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.Active("PopupSettings"));
        Host.Click("PopupSettings", "OnClickExit");
        Host.Wait(0.4f);
        // Defeat still shows after the pause closed, and victory, given 6 s, saves progress and
        // logs the pass.
        Assert.True(Game.Active("PopupDefeat"));
        Host.Click("UIMainManager", "ShowPopupVictory");
        Host.Wait(6);
        Assert.Equal(2, GameSharedPref.GetLevelInWorld(1));
        Assert.Contains("Analytics: LevelPassed", Game.Output);
    }

    [Theory]
    [InlineData("OnClickMenu", "MenuScene")]
    [InlineData("OnClickMap", "MapScene")]
    public void SettingsMenuAndMapResumeAndLoadTheirScene(string button, string scene)
    {
        Game.Load("MainGameScene");
        Host.Click("PopupSettings", "Show");
        // Leaving for another scene resumes time first, so the new scene does not start paused.
        Host.Click("PopupSettings", button);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(scene, Scenes.Current);
    }

    [Fact]
    public void SettingsReplayRestartsAfterTheConfirm()
    {
        Game.Load("MainGameScene");
        Host.Click("PopupSettings", "Show");
        // Replay asks first through the confirm popup.
        Host.Click("PopupSettings", "OnClickReplay");
        // No, while paused, closes the confirm and its fade
        Host.Click("PopupConfirm", "OnClickNo");
        Host.Wait(0.4f);
        Assert.False(Game.Active("ConfirmFade"));
        // Opened again, the confirm panel slides to y 0 with the restart question.
        Host.Click("PopupSettings", "OnClickReplay");
        Host.Wait(0.4f);
        Assert.Equal("Are you sure to restart level?", Game.Text("ConfirmMessage"));
        Assert.Equal(0, Host.Find("ConfirmPanel").transform.localPosition.y);
        // Yes resumes time, logs the restart and reloads the game scene.
        Host.Click("PopupConfirm", "OnClickYes");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Analytics: ClickRestartGame", Game.Output);
        Assert.Contains("Application: LoadLevel MainGameScene", Game.Output);
    }

    [Fact]
    public void ConfirmShowsItsTextAndRunsOnlyTheChosenAction()
    {
        Game.Load("ShopScene");
        string chosen = null;
        // Both actions set the same local so the test can tell which one ran.
        PopupConfirm.Instance.Show("Title", "Message", () => chosen = "yes", () => chosen = "no");
        Assert.Equal("Title", Game.Text("ConfirmTitle"));
        Assert.Equal("Message", Game.Text("ConfirmMessage"));
        Assert.True(Game.Active("ConfirmFade"));
        // No runs only the no action; the panel then slides down to y -1000 and the fade hides.
        Host.Click("PopupConfirm", "OnClickNo");
        Assert.Equal("no", chosen);
        Host.Wait(0.4f);
        Assert.False(Game.Active("ConfirmFade"));
        Assert.Equal(-1000, Host.Find("ConfirmPanel").transform.localPosition.y);

        PopupConfirm.Instance.Show("Title", "Message", () => chosen = "yes", () => chosen = "no");
        // Exit does not run the yes action, so chosen stays "no", and the fade hides as with No.
        Host.Click("PopupConfirm", "OnClickExit");
        Host.Wait(0.4f);
        Assert.Equal("no", chosen);
        Assert.False(Game.Active("ConfirmFade"));
    }

    [Fact]
    public void HelpSignShowsItsMessageWhileThePlayerIsNear()
    {
        Game.Load("MainGameScene");
        // The trigger is sent with the player's name; the panel rises to y -2.76 with the sign's
        // text, and leaving drops it to -10.
        Host.Click("HelpSign", "OnTriggerEnter2D", "Songoku");
        Assert.Equal("Jump over the saws!", Game.Get<tk2dTextMesh>("HelpText").text);
        Assert.Equal(-2.76f, Host.Find("PanelHelp").transform.localPosition.y);
        Host.Click("HelpSign", "OnTriggerExit2D", "Songoku");
        Assert.Equal(-10, Host.Find("PanelHelp").transform.localPosition.y);
    }
}

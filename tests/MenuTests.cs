/*
 * Covers the loading scene and the main menu: the timed move from loading to menu, the progress a
 * first run saves, the sound and music buttons, the scene buttons, the social buttons, exit and
 * clearing saved data. Results are read from saved prefs, sprite names, label text and the printed
 * output, and each test starts from a fresh first run.
 */
using Rooster;
using UnityEngine;
using Xunit;

// Loading screen and menu
public class MenuTests
{
    [Fact]
    public void LoadingShowsItsEffectThenLoadsTheMenuAfterTwoSeconds()
    {
        Game.Load("LoadingScene");
        // The effect plays its sound at once; the scene change follows two seconds later, so it is
        // still loading at 1.8 s and in the menu by 2.1 s.
        Host.Click("Loading", "ShowEffect");
        Assert.Contains("Sound: loading_effect", Game.Output);
        Host.Wait(1.8f);
        Assert.Equal("LoadingScene", Scenes.Current);
        Host.Wait(0.3f);
        Assert.Equal("MenuScene", Scenes.Current);
    }

    [Fact]
    public void FirstRunSetsTheStartingProgress()
    {
        Game.Load("MenuScene");
        // The first run saves 2 lives, 2 kame, 40 power, 100 coins, world 1 as the highest world
        // and level 1 open in it, with sound and music both on.
        Assert.Equal(new[] { 2, 2, 40, 100, 1, 1 }, new[] { GameSharedPref.GetLife(), GameSharedPref.GetKame(),
            GameSharedPref.GetPower(), GameSharedPref.GetCoin(), GameSharedPref.GetMaxWorld(), GameSharedPref.GetLevelInWorld(1) });
        Assert.True(SoundManager.Instance.IsSoundOn && SoundManager.Instance.IsMusicOn);
        Assert.Equal("sound_button_active", Game.Get<UISprite>("ButtonSound").spriteName);
    }

    [Fact]
    public void SoundAndMusicTogglesSwitchTheirSpriteAndTheSound()
    {
        Game.Load("MenuScene");
        // Each button flips one switch and its sprite; turning music off stops the menu music.
        Host.Click("MenuManager", "OnClickSound");
        Host.Click("MenuManager", "OnClickMusic");
        Assert.Equal("sound_button_disable", Game.Get<UISprite>("ButtonSound").spriteName);
        Assert.Equal("music_button_disable", Game.Get<UISprite>("ButtonMusic").spriteName);
        Assert.False(SoundManager.Instance.IsSoundOn || SoundManager.Instance.IsMusicOn);
        Assert.Contains("Music stopped: menu_music", Game.Output);

        // Turning music back on restarts the menu music, which is the last line printed.
        Host.Click("MenuManager", "OnClickMusic");
        Assert.Equal("music_button_active", Game.Get<UISprite>("ButtonMusic").spriteName);
        Assert.EndsWith("Music: menu_music\n", Game.Output.Replace("\r", ""));
    }

    [Theory]
    [InlineData("OnClickPlay", "MapScene")]
    [InlineData("OnClickShop", "ShopScene")]
    public void PlayAndShopLoadTheirScene(string button, string scene)
    {
        Game.Load("MenuScene");
        Host.Click("MenuManager", button);
        Assert.Equal(scene, Scenes.Current);
    }

    [Fact]
    public void LeaderboardSignsInAndShowsTheBoardsAndFreeCoinAsksForAnInvite()
    {
        Game.Load("MenuScene");
        // Leaderboard signs in first and then shows the boards; free coin asks for a Facebook
        // invite.
        Host.Click("MenuManager", "OnClickLeaderBoard");
        Host.Click("MenuManager", "OnClickFreeCoin");
        Assert.Contains("Google Play Games: signed in", Game.Output);
        Assert.Contains("Leaderboards screen:", Game.Output);
        Assert.Contains("Facebook: InviteFB", Game.Output);
    }

    [Fact]
    public void EscapeAsksToExitAndYesQuits()
    {
        Game.Load("MenuScene");
        // Escape only opens the confirm with its question; quitting waits for Yes.
        Host.Key(KeyCode.Escape);
        Assert.Equal("Are you sure to exit game?", Game.Text("ConfirmMessage"));
        Assert.DoesNotContain("Application: Quit", Game.Output);
        Host.Click("PopupConfirm", "OnClickYes");
        Assert.Contains("Application: Quit", Game.Output);
    }

    [Fact]
    public void ClearDataWipesThePrefsBeforeTheFirstRun()
    {
        Game.Load("MenuScene");
        // Progress is saved, then the menu is reloaded alone so nothing is wiped, and clearData is
        // set before the 0.1 s wait.
        GameSharedPref.SetMaxCoinLevel(1, 1, 40);
        GameSharedPref.SetCoin(5000);
        Host.Load("MenuScene");
        Game.Get<MenuManager>("MenuManager").clearData = true;
        Host.Wait(0.1f);
        // The saved best is gone and the purse is back to the first-run 100, not the 5000 added
        // before.
        Assert.Equal(0, GameSharedPref.GetMaxCoinLevel(1, 1));
        Assert.Equal(100, GameSharedPref.GetCoin());
    }
}

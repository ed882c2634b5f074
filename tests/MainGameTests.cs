/*
 * Plays the main game scene at a chosen world and level and checks its start sequence, the boss
 * level layout, the victory count-down, the next, replay and menu buttons, the defeat popup and
 * the boss finish. Game.Load saves the current level before the scene loads, so the level object
 * found in the scene is named from those two numbers. Coin counts are set straight on
 * ControllerManager.totalCoinEat before a popup opens. Host.Wait steps the clock so timed tweens
 * and counters can be checked part way and at their end.
 */
using Rooster;
using UnityEngine;
using Xunit;

// Main game start, victory, defeat and finish boss
public class MainGameTests
{
    [Fact]
    public void StartLoadsTheLevelLogsItAndPlaysTheMusic()
    {
        Game.Load("MainGameScene", 2, 4);
        Assert.NotNull(GameObject.Find("Level2-4"));
        // The calls must appear contiguously in this order: the screen log with the level name,
        // the banner hidden, an interstitial requested, then the music.
        Assert.Contains("Analytics: LogScreen MainGameScene_Level2-4\nAdmob: HideBanner\nAdmob: RequestInterstitial\nMusic: play_music", Game.Output.Replace("\r", ""));
        Assert.Equal(new Vector3(0, 0), Host.Find("[UI]").transform.localPosition);

        LevelManager level = LevelManager.Instance;
        // LimitBeam is read only after UpdateLimitBeam, and for level 2-4 it is expected to be
        // zero.
        level.UpdateLimitBeam();
        Assert.Equal(0, level.LimitBeam);
        ControllerManager.Instance.totalCoinEat = 10;
        // The eaten count set just before moves the result one for one: 10 eaten gives 40.
        Assert.Equal(10 + 30, level.MaxCoinLevel());
    }

    [Theory]
    [InlineData(1, "BossTenshinhan")]
    [InlineData(2, "BossPicollo")]
    public void BossLevelMovesTheUiAddsTheHpBarAndEndsItsBoss(int world, string boss)
    {
        // Level 7 is the boss level here; world 1 and world 2 expect different boss objects by
        // name.
        Game.Load("MainGameScene", world, 7);
        Transform ui = Host.Find("[UI]").transform;
        // On a boss level the UI root is lifted to y 4 with the HP bar under it, the timer panel
        // moves and the camera follow offset changes.
        Assert.Equal(new Vector3(0, 4, 0), ui.localPosition);
        Assert.Same(ui, GameObject.Find("HpBoss").transform.parent);
        Assert.Equal(new Vector3(-0.02f, -0.13f, 10), Host.Find("PanelTimer").transform.localPosition);
        Assert.Equal(-1.55f, SmoothFollow.Instance.offset.y);

        // The boss is found before EndBoss, since GameObject.Find cannot find an object once it is
        // inactive.
        GameObject bossObject = GameObject.Find(boss);
        LevelManager.Instance.EndBoss();
        Assert.False(bossObject.activeSelf);
    }

    [Fact]
    public void VictoryCountsTheTimeIntoBonusCoinsThenSavesAndReports()
    {
        Game.Load("MainGameScene", 1, 1);
        ControllerManager.Instance.totalCoinEat = 5;
        Host.Click("UIMainManager", "ShowPopupVictory");
        // The clock starts at 70 seconds, shown as minutes and seconds.
        Assert.Equal("01:10", Game.Text("VictoryClock"));
        // Effects turn on one by one: after 0.55 s only the first, by 2.55 s the fifth, and by
        // 5.55 s the clock has run down and is hidden.
        Host.Wait(0.55f);
        Assert.True(Game.Active("Effect1"));
        Assert.False(Game.Active("Effect2"));
        Host.Wait(2);
        Assert.True(Game.Active("Effect5"));
        Host.Wait(3);
        Assert.Equal("00:00", Game.Text("VictoryClock"));
        Assert.False(Game.Active("Clock"));
        // 70 s at one coin for each 3 s
        Assert.Equal("28", Game.Text("VictoryCoin"));
        // Winning 1-1 opens level 2; the purse expects the first-run 100 plus the 23 bonus, while
        // the best count and the highest label take the full 28.
        Assert.Equal(2, GameSharedPref.GetLevelInWorld(1));
        Assert.Equal(100 + 23, GameSharedPref.GetCoin());
        Assert.Equal(28, GameSharedPref.GetMaxCoinLevel(1, 1));
        Assert.Equal("Highest : 28", Game.Text("VictoryHighest"));
        // The level board gets 1 for level 1-1 and the highest board the 28 coins.
        Assert.Contains("Leaderboard leaderboard_level: score 1", Game.Output);
        Assert.Contains("Leaderboard leaderboard_highest_score: score 28", Game.Output);
        Assert.Contains("Analytics: LevelPassed Level Passed : 1-1 || Coin : 28", Game.Output);
    }

    /// <summary>
    /// Next from 1-3 goes to 1-4, next from 1-7 goes to 2-1 in the next world, next from 3-7 stays
    /// on 3-7, and replay reloads the same level.
    /// </summary>
    [Theory]
    [InlineData(1, 3, "OnClickNext", 1, 4)]
    [InlineData(1, 7, "OnClickNext", 2, 1)]
    [InlineData(3, 7, "OnClickNext", 3, 7)]
    [InlineData(2, 5, "OnClickReplay", 2, 5)]
    public void VictoryNextAndReplayLoadTheirLevel(int world, int level, string button, int nextWorld, int nextLevel)
    {
        Game.Load("MainGameScene", world, level);
        // The popup is switched on by hand so its buttons can be clicked without playing the level
        // to the end.
        Host.Find("PopupVictory").SetActive(true);
        Host.Click("PopupVictory", button);
        Assert.NotNull(GameObject.Find("Level" + nextWorld + "-" + nextLevel));
    }

    /// <summary>
    /// Only the 1-3 case expects the prompt: 1-4 allows it but does not prompt, and 2-5 has it
    /// turned off.
    /// </summary>
    [Theory]
    [InlineData(1, 3, true, true)]
    [InlineData(1, 4, true, false)]
    [InlineData(2, 5, false, false)]
    public void VictoryMenuPromptsGooglePlusAfterItsLevelsWhenTheConfigAllows(int world, int level, bool allowed, bool prompted)
    {
        Game.Load("MainGameScene", world, level);
        // The config is replaced after the scene starts, and the menu button reads this value.
        GameContext.Instance.crossAdConfig = new CrossAdsConfig { googlePlus = allowed };
        Host.Find("PopupVictory").SetActive(true);
        Host.Click("PopupVictory", "OnClickMenu");
        Assert.Equal("MenuScene", Scenes.Current);
        Assert.Equal(prompted, Game.Output.Contains("GooglePlus: showGooglePlus com.lorlelin.goku"));
    }

    [Fact]
    public void DefeatAddsTheCoinsEatenHidesTheJoystickAndShowsAnAd()
    {
        Game.Load("MainGameScene");
        // 12 eaten coins go into the first-run purse of 100, giving 112.
        ControllerManager.Instance.totalCoinEat = 12;
        Host.Click("PopupDefeat", "Show");
        Assert.Equal(112, GameSharedPref.GetCoin());
        Assert.Equal("12", Game.Text("DefeatCoin"));
        Assert.False(Game.Active("JoyStick"));
        // The interstitial comes after a delay; 0.6 s is enough for it.
        Host.Wait(0.6f);
        Assert.Contains("Admob: ShowInterstitial", Game.Output);
        Assert.Contains("Analytics: LevelFail", Game.Output);
    }

    [Theory]
    [InlineData("OnClickHome", "MenuScene")]
    [InlineData("OnClickMap", "MapScene")]
    [InlineData("OnClickReplay", "MainGameScene")]
    public void DefeatButtonsLoadTheirScene(string button, string scene)
    {
        Game.Load("MainGameScene");
        // Each button logs the load through Application and leaves Scenes.Current on its scene.
        Host.Click("PopupDefeat", button);
        Assert.Equal(scene, Scenes.Current);
        Assert.Contains("Application: LoadLevel " + scene, Game.Output);
    }

    [Fact]
    public void FinishBossShowsTheStarsThenTheReceiveButtonWhichShowsVictory()
    {
        Game.Load("MainGameScene", 1, 7);
        // The star count is passed as the text "2"; stars light up to that count and no further.
        Host.Click("PopupFinishBoss", "Show", "2");
        Assert.True(Game.Active("Star2"));
        Assert.False(Game.Active("Star3"));
        // After 3.1 s the receive button has risen to y -277.
        Host.Wait(3.1f);
        Assert.Equal(-277, Host.Find("ReceiveButton").transform.localPosition.y);
        // Receive closes the boss popup and opens victory with its sound.
        Host.Click("PopupFinishBoss", "OnClickRecieve");
        Assert.False(Game.Active("PopupFinishBoss"));
        Assert.True(Game.Active("PopupVictory"));
        Assert.Contains("Sound: victory", Game.Output);
    }
}

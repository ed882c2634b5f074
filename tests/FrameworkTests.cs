/*
 * Drives the platform services and shared helpers the scenes use: sign-in, achievements and
 * leaderboards through GPSManager, the spawn pool in PoolUtils and the SoundManager switches.
 * Results are read from the text the game prints. Each test starts from Game.Load, which wipes
 * saved prefs and runs the menu's first run, so scores and flags never carry over between tests.
 * Order inside a test matters: values are saved before they are put, and switches are set before
 * the play call they gate.
 */
using Rooster;
using UnityEngine;
using Xunit;

// Leaderboards and achievements, and the framework the game rests on
public class FrameworkTests
{
    [Fact]
    public void GpsSignsInShowsBoardsUnlocksAndPutsScores()
    {
        Game.Load("MenuScene");
        GPSManager gps = GPSManager.Instance;
        bool unlocked = false;
        // The callback only sets a local flag, so asserting it right after the screen call shows
        // the unlock had reported back by then.
        gps.UnLockAchievement("achievement_first_kill", () => unlocked = true);
        gps.ShowAchievementUI();
        Assert.True(unlocked);
        Assert.Contains("Achievement achievement_first_kill: 100%", Game.Output);
        Assert.Contains("Achievements screen:\n  achievement_first_kill 100%", Game.Output.Replace("\r", ""));

        // Two best counts in different worlds; the highest-score board later expects 42, their sum
        // 30 + 12, so PutHighestScore adds the saved bests rather than picking one.
        GameSharedPref.SetMaxCoinLevel(1, 2, 30);
        GameSharedPref.SetMaxCoinLevel(2, 5, 12);
        gps.PutHighestScore();
        gps.PutLevel(2, 3);
        // a click with a mistyped number is reported and puts nothing
        Host.Click("GPSManager", "PutLevel", "two", "3");
        Assert.Contains("bad argument for GPSManager.PutLevel", Game.Output);
        // The level board still expects best 10 from PutLevel(2, 3), which is 7 + 3 with seven
        // levels to a world, so this lower score of 3 leaves the best as it was.
        gps.PutScore(3, "leaderboard_level");
        gps.ShowLeaderBoard("leaderboard_highest_score");
        // ShowAllLeaderBoard lists every board on indented lines, which is where the level board's
        // best is read.
        gps.ShowAllLeaderBoard();
        Assert.Contains("Leaderboard screen leaderboard_highest_score: best 42", Game.Output);
        Assert.Contains("  leaderboard_level best 10", Game.Output);
    }

    [Fact]
    public void NothingIsPutBeforeSigningIn()
    {
        Game.Load("ShopScene");
        // Set again after the scene has loaded, so the put below runs with no signed-in user
        // whatever the scene did at start.
        Social.localUser.authenticated = false;
        GPSManager.Instance.PutScore(7, "leaderboard_level");
        Assert.DoesNotContain("Leaderboard leaderboard_level: score 7", Game.Output);
    }

    [Fact]
    public void PoolReusesADespawnedCopyButNotOneALevelLoadDestroyed()
    {
        Game.Load("MapScene");
        // The first spawn of this key has no despawned copy to reuse.
        Transform first = PoolUtils.Spawn("[CoinDecor]", new Vector3(1, 2), Quaternion.identity);
        PoolUtils.Despawn(first);
        Assert.False(first.gameObject.activeSelf);
        Transform again = PoolUtils.Spawn("[CoinDecor]", new Vector3(3, 4), Quaternion.identity);
        // Spawning the same key after a despawn hands back that inactive copy, moved to the new
        // position.
        Assert.Same(first, again);
        Assert.Equal(new Vector3(3, 4), again.position);
        // A delayed despawn; the 0.6 s wait is past the 0.5 s delay.
        PoolUtils.Despawn(again, 0.5f);
        Host.Wait(0.6f);
        Assert.False(again.gameObject.activeSelf);

        // Reloads the scene alone, without Game.Load's reset; the copy this load destroyed must
        // not come back from the pool.
        Host.Load("MapScene");
        Assert.NotSame(first, PoolUtils.Spawn("[CoinDecor]", Vector3.zero, Quaternion.identity));
    }

    [Fact]
    public void SoundsPlayOnlyWhileSoundIsOnAndMusicStopsWhileMusicIsOff()
    {
        Game.Load("MenuScene");
        // Sound is turned off before playing, so the missing line shows the switch gates
        // PlaySound.
        SoundManager.Instance.SoundOff();
        SoundManager.Instance.PlaySound("eat_coin");
        Assert.DoesNotContain("Sound: eat_coin", Game.Output);
        SoundManager.Instance.SoundOn();
        SoundManager.Instance.PlaySound("eat_coin");
        Assert.Contains("Sound: eat_coin", Game.Output);
        // a name with no clip in Resources plays nothing
        SoundManager.Instance.PlaySound("jump");
        Assert.DoesNotContain("Sound: jump", Game.Output);

        // With music off, the request for the game music is dropped and the menu music that
        // started with the scene is stopped.
        SoundManager.Instance.MusicOff();
        SoundManager.Instance.PlayMusic("play_music");
        Assert.DoesNotContain("Music: play_music", Game.Output);
        Assert.Contains("Music stopped: menu_music", Game.Output);
    }
}

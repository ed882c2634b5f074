/*
 * Tests the rules GameSharedPref keeps on saved progress and two text helpers in Utils, loading a
 * scene only where a prefab is needed. Each progress test clears PlayerPrefs first, so the values
 * read back come only from that test's calls. The checks fix the purse floor, the stat limits, how
 * finishing a level opens the next, and a best count that only rises.
 */
using UnityEngine;
using Xunit;

// Saved progress and utils
public class RulesTests
{
    [Fact]
    public void PurseNeverGoesBelowZero()
    {
        PlayerPrefs.DeleteAll();
        GameSharedPref.SetCoin(100);
        // SetCoin adds to the purse: 100 then -300 would be -200, and the purse stops at 0.
        GameSharedPref.SetCoin(-300);
        Assert.Equal(0, GameSharedPref.GetCoin());
    }

    [Fact]
    public void LifeKameAndPowerClampToTheirMinAndMax()
    {
        PlayerPrefs.DeleteAll();
        // Below the minimum each stat reads as 2, 2 and 40; above the maximum as 6, 6 and 120,
        // where each reports being at its max.
        GameSharedPref.SetLife(-1);
        GameSharedPref.SetKame(0);
        GameSharedPref.SetPower(-20);
        Assert.Equal(new[] { 2, 2, 40 }, new[] { GameSharedPref.GetLife(), GameSharedPref.GetKame(), GameSharedPref.GetPower() });
        GameSharedPref.SetLife(9);
        GameSharedPref.SetKame(9);
        GameSharedPref.SetPower(200);
        Assert.Equal(new[] { 6, 6, 120 }, new[] { GameSharedPref.GetLife(), GameSharedPref.GetKame(), GameSharedPref.GetPower() });
        Assert.True(GameSharedPref.IsMaxLife && GameSharedPref.IsMaxKame && GameSharedPref.IsMaxPower);
    }

    [Fact]
    public void OnlyTheHighestOpenLevelOpensTheNextAndLevelSevenOpensTheNextWorld()
    {
        PlayerPrefs.DeleteAll();
        GameSharedPref.SetMaxWorld(1);
        GameSharedPref.SetCurrentLevel(1, 1);
        // With current level 1-1 and level 1 the highest open, finishing level 1 opens level 2;
        // finishing it again changes nothing.
        GameSharedPref.SetNextLevel(1);
        Assert.Equal(2, GameSharedPref.GetLevelInWorld(1));
        GameSharedPref.SetNextLevel(1);
        Assert.Equal(2, GameSharedPref.GetLevelInWorld(1));

        GameSharedPref.SetLevelInWorld(1, 7);
        // Finishing level 7 keeps 7 open in world 1, raises the highest world to 2 and opens its
        // level 1.
        GameSharedPref.SetNextLevel(7);
        Assert.Equal(7, GameSharedPref.GetLevelInWorld(1));
        Assert.Equal(2, GameSharedPref.GetMaxWorld());
        Assert.Equal(1, GameSharedPref.GetLevelInWorld(2));

        // replaying level 7 keeps the progress of the worlds opened since
        GameSharedPref.SetLevelInWorld(2, 4);
        GameSharedPref.SetNextLevel(7);
        Assert.Equal(2, GameSharedPref.GetMaxWorld());
        Assert.Equal(4, GameSharedPref.GetLevelInWorld(2));
    }

    [Fact]
    public void BestCoinCountOnlyRises()
    {
        PlayerPrefs.DeleteAll();
        GameSharedPref.SetMaxCoinLevel(1, 2, 50);
        // A lower count is ignored; a higher one replaces it.
        GameSharedPref.SetMaxCoinLevel(1, 2, 30);
        Assert.Equal(50, GameSharedPref.GetMaxCoinLevel(1, 2));
        GameSharedPref.SetMaxCoinLevel(1, 2, 80);
        Assert.Equal(80, GameSharedPref.GetMaxCoinLevel(1, 2));
    }

    [Fact]
    public void SecondsShowAsMinutesAndSeconds()
    {
        // 125 s is 2 minutes and 5 seconds, each padded to two digits.
        Assert.Equal("02:05", Utils.ConvertSecondToTimer(125));
    }

    [Fact]
    public void DurationsReadInTheirLargestWholeUnit()
    {
        // Negative input reads as 0 seconds, and the minute text keeps a trailing space.
        Assert.Equal("0 seconds", Utils.textTime(-4));
        Assert.Equal("45 seconds", Utils.textTime(45));
        Assert.Equal("1 minute ", Utils.textTime(61));
        // Only the largest whole unit is kept: 7300 s is 2 hours and 100 s, read as 2 hours; 15
        // days read as 2 weeks, 160 days as 5 months, and two 365-day years as 2 years.
        Assert.Equal("2 hours", Utils.textTime(7300));
        Assert.Equal("3 days", Utils.textTime(3 * 86400));
        Assert.Equal("2 weeks", Utils.textTime(15 * 86400));
        Assert.Equal("5 months", Utils.textTime(160 * 86400));
        Assert.Equal("2 years", Utils.textTime(2 * 31536000));
    }

    [Fact]
    public void LoadPrefabCopiesTheNamedPrefabUnderItsParent()
    {
        Game.Load("MenuScene");
        Transform parent = Host.Find("MenuManager").transform;
        // The copy keeps the prefab's name, starts inactive, sits under the given parent and is a
        // new object, not the loaded asset.
        GameObject hp = Utils.LoadPrefab("HpBoss", false, false, parent);
        Assert.Equal("HpBoss", hp.name);
        Assert.False(hp.activeSelf);
        Assert.Same(parent, hp.transform.parent);
        Assert.NotSame(Resources.Load("HpBoss"), hp);
    }
}

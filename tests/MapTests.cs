/*
 * Checks the map scene's two screens: a horizontal scroll of worlds that snaps to one world and
 * marks it with a dot, and a level list per world that opens with a tween. Game.Load's first run
 * leaves only world 1 and its level 1 open, which is why world 2 and level 2 stay locked unless a
 * test saves more progress. Waits of 0.7 s let the screen-switch tweens finish before positions
 * are read.
 */
using UnityEngine;
using Xunit;

// The map
public class MapTests
{
    [Fact]
    public void DraggingHidesTheBackEffectAndStoppingShowsTheWorldsDot()
    {
        Game.Load("MapScene");
        UIScrollView scroll = Game.Get<UIScrollView>("WorldScroll");
        // Dragging 600 units left moves one world over; the back effect hides while the drag
        // lasts.
        scroll.Drag(-600);
        Assert.False(Game.Active("EffectBack"));
        // Releasing shows the effect again under the world in view and lights only that world's
        // dot.
        scroll.Press(false);
        Assert.True(Game.Active("EffectBack"));
        Assert.Same(Host.Find("World2").transform, Host.Find("EffectBack").transform.parent);
        Assert.Equal(new[] { false, true, false }, new[] { Game.Active("Dot1"), Game.Active("Dot2"), Game.Active("Dot3") });

        // a drag that ends between worlds comes to rest on the nearest
        scroll.Drag(-500);
        // Worlds sit 600 apart, so -1100 is 100 from the third world at -1200 and 500 from the
        // second at -600; it snaps to the third.
        scroll.Press(false);
        Assert.Equal(-1200, scroll.transform.localPosition.x);
        Assert.Equal(new[] { false, false, true }, new[] { Game.Active("Dot1"), Game.Active("Dot2"), Game.Active("Dot3") });
    }

    [Fact]
    public void OpenWorldShowsItsLevelsAndItsOpenLevelStartsIt()
    {
        Game.Load("MapScene");
        // Opens levels 1 to 3 of world 1 before the world is clicked.
        GameSharedPref.SetLevelInWorld(1, 3);
        Host.Click("World1", "OnClickItem");
        Host.Wait(0.7f);
        Assert.Equal("World1", Game.Text("WorldName"));
        Assert.Equal(0, Host.Find("LevelGroup").transform.localPosition.y);
        // The level screen is in place when the level group reaches y 0 and the grid x -400.
        Assert.Equal(-400, Host.Find("LevelGrid").transform.localPosition.x);

        // Level 3 is open, so clicking it loads the game at 1-3.
        Host.Click("Level3", "OnClickItem");
        Assert.Equal("MainGameScene", Scenes.Current);
        Assert.NotNull(GameObject.Find("Level1-3"));
    }

    [Fact]
    public void LockedWorldsAndLevelsDoNothing()
    {
        Game.Load("MapScene");
        // World 2 is locked after the first run, so its click leaves the level group hidden; level
        // 2 of world 1 is locked too and the scene stays.
        Host.Click("World2", "OnClickItem");
        Assert.False(Game.Active("LevelGroup"));
        Host.Click("World1", "OnClickItem");
        Host.Click("Level2", "OnClickItem");
        Assert.Equal("MapScene", Scenes.Current);
    }

    [Fact]
    public void BackGoesFromLevelsToWorldsThenToTheMenu()
    {
        Game.Load("MapScene");
        Host.Click("World1", "OnClickItem");
        Host.Wait(0.7f);
        // The first back returns from levels to worlds within the scene; the second leaves for the
        // menu.
        Host.Click("MapManager", "OnClickBack");
        Host.Wait(0.7f);
        Assert.False(Game.Active("LevelGroup"));
        Assert.Equal(0, Host.Find("WorldGroup").transform.localPosition.y);
        Assert.Equal("MapScene", Scenes.Current);
        Host.Click("MapManager", "OnClickBack");
        Assert.Equal("MenuScene", Scenes.Current);
    }
}

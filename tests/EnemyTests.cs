using Rooster;
using UnityEngine;
using Xunit;

// The enemies of a level
public class EnemyTests
{
    private static EnemyAI Enemy(string name)
    {
        return GameObject.Find(name).GetComponent<EnemyAI>();
    }

    /// <summary>
    /// The tests treat -1 and 1 as the two walking directions. 0 goes with the stopped, idle state
    /// in the shooter test.
    /// </summary>
    private static float Direction(EnemyAI enemy)
    {
        return enemy.GetComponent<EnemyController2D>().direction;
    }

    [Fact]
    public void WalkerTurnsAtTheLedgeAndAtTheWall()
    {
        Game.Load("MainGameScene");
        EnemyAI walker = Enemy("EnemyWalker");
        Assert.Equal(-1, Direction(walker));
        // Within one second the walker has turned from -1 to 1 and set FlipFace. Its x is still
        // above -10, so it did not pass the ledge.
        Host.Wait(1);
        Assert.Equal(1, Direction(walker));
        Assert.True(walker.FlipFace);
        Assert.True(walker.transform.position.x > -10);
        // Moving the walker to x 9.2 brings it to the wall, so within 0.3 s it turns back to -1
        // and keeps the walk animation.
        walker.transform.position = new Vector3(9.2f, 0.5f);
        Host.Wait(0.3f);
        Assert.Equal(-1, Direction(walker));
        Assert.Equal("walk", walker.GetComponent<SkeletonAnimation>().AnimationName);

        // one that walks forever, once it meets the game controller, turns at the wall too
        Host.Load("MainGameScene");
        // The walker is looked up again because the reload replaced the scene's objects.
        walker = Enemy("EnemyWalker");
        walker.aiType = EnemyAIType.Walk_Forever;
        Host.Wait(0.1f);
        // Set to walk forever, it still has direction 0 after 0.1 s, as it has not yet met a game
        // controller.
        Assert.Equal(0, Direction(walker));
        // A bare object with a box collider and the game-controller tag serves as the controller.
        new GameObject("Controller").AddComponent<BoxCollider2D>().tag = Tags.GAME_CONTROLLER;
        walker.transform.position = new Vector3(12, 0.5f);
        // Meeting the controller sets direction -1 at once. Placed at x 12, the walker has turned
        // to 1 by 0.3 s later.
        Host.Click("EnemyWalker", "OnTriggerEnter2D", "Controller");
        Assert.Equal(-1, Direction(walker));
        Host.Wait(0.3f);
        Assert.Equal(1, Direction(walker));
    }

    [Fact]
    public void WalkingShooterStopsAndFiresWhileItSeesThePlayer()
    {
        Game.Load("MainGameScene");
        EnemyAI walker = Enemy("EnemyWalker");
        // After being told it sees the player, the walker stands at direction 0, plays idle and
        // has fired bullets within half a second.
        Host.Click("EnemyWalker", "OnDetectedPlayer", "Songoku");
        Host.Wait(0.5f);
        Assert.Equal(0, Direction(walker));
        Assert.Equal("idle", walker.GetComponent<SkeletonAnimation>().AnimationName);
        Assert.NotEmpty(Object.FindObjectsOfType<BulletEnemy>());
        Host.Click("EnemyWalker", "OnNotDetectedPlayer", "Songoku");
        // 3.1 s after it loses the player, every BulletEnemy is gone and the walker moves again.
        Host.Wait(3.1f);
        Assert.Empty(Object.FindObjectsOfType<BulletEnemy>());
        Assert.NotEqual(0, Direction(walker));
    }

    [Fact]
    public void FastAttackerSpeedsUpAndFollowerFliesToThePlayer()
    {
        Game.Load("MenuScene");
        Host.Load("MainGameScene");
        Enemy("EnemyWalker").aiType = EnemyAIType.Walk_FastAttack;
        Enemy("EnemyFlyer").aiType = EnemyAIType.Fly_FollowTarget;
        Host.Wait(0.1f);
        PlatformerMotor2D motor = Enemy("EnemyWalker").GetComponent<PlatformerMotor2D>();
        Host.Click("EnemyWalker", "OnDetectedPlayer", "Songoku");
        // Detection raises groundSpeed from 2 to 4 at once, and losing the player sets it back to
        // 2, with no wait in between.
        Assert.Equal(4, motor.groundSpeed);
        Host.Click("EnemyWalker", "OnNotDetectedPlayer", "Songoku");
        Assert.Equal(2, motor.groundSpeed);

        Transform flyer = Enemy("EnemyFlyer").transform;
        Host.Click("EnemyFlyer", "OnDetectedPlayer", "Songoku");
        Host.Wait(1);
        // After one second of following, the flyer is within 6 units of the point (-6, 0.6).
        Assert.True(Vector3.Distance(flyer.position, new Vector3(-6, 0.6f)) < 6);
        Host.Click("EnemyFlyer", "OnNotDetectedPlayer", "Songoku");
        // Once the player is lost, the follower stays where it was for the next half second.
        Vector3 stopped = flyer.position;
        Host.Wait(0.5f);
        Assert.Equal(stopped, flyer.position);
    }

    [Fact]
    public void FlyerFollowsItsPathAndPausesToShootThePlayer()
    {
        Game.Load("MainGameScene");
        Transform flyer = Enemy("EnemyFlyer").transform;
        Host.Wait(1);
        // Left alone, the flyer moves along its path past x 4 within one second.
        Assert.True(flyer.position.x > 4);
        Host.Click("EnemyFlyer", "OnDetectedPlayer", "Songoku");
        // Detection holds the flyer in place while bullets appear. After the player is lost, it
        // moves on within half a second.
        Vector3 paused = flyer.position;
        Host.Wait(0.5f);
        Assert.Equal(paused, flyer.position);
        Assert.NotEmpty(Object.FindObjectsOfType<BulletEnemy>());
        Host.Click("EnemyFlyer", "OnNotDetectedPlayer", "Songoku");
        Host.Wait(0.5f);
        Assert.NotEqual(paused, flyer.position);
    }

    [Fact]
    public void HitsFlashShakeAndDropRewardsAtDeath()
    {
        Game.Load("MainGameScene");
        EnemyAI walker = Enemy("EnemyWalker");
        Host.Click("EnemyWalker", "OnTriggerEnter2D", "BulletKame");
        // After one BulletKame hit, skeleton.g reads 0 at once and reads 1 again 0.4 s later.
        Assert.Equal(0, walker.GetComponent<SkeletonAnimation>().skeleton.g);
        Assert.True(Game.Active("EnemyWalkerHpBar"));
        // The HP fill is clipped to 2/3 of its width, checked to three decimal places.
        Assert.Equal(2f / 3, Host.Find("EnemyWalkerHpFill").GetComponent<tk2dClippedSprite>().ClipRect.width, 3);
        // After the hit, the camera's x differs from the player's x, the bullet is inactive and
        // exactly one Explosion exists.
        Assert.NotEqual(Host.Find("Songoku").transform.position.x, Host.Find("Camera").transform.position.x);
        Assert.False(Game.Active("BulletKame"));
        Assert.Single(Object.FindObjectsOfType<Explosion>());
        Host.Wait(0.4f);
        Assert.Equal(1, walker.GetComponent<SkeletonAnimation>().skeleton.g);
        Host.Wait(0.5f);
        // 0.9 s after the hit, the explosion is gone.
        Assert.Empty(Object.FindObjectsOfType<Explosion>());

        // Two FightBox hits 0.4 s apart finish the enemy. The die sound is logged at once, and 0.6
        // s later the walker is destroyed, leaving two Coin, one Beam and one Life.
        Host.Click("EnemyWalker", "OnTriggerEnter2D", "FightBox");
        Host.Wait(0.4f);
        Host.Click("EnemyWalker", "OnTriggerEnter2D", "FightBox");
        Assert.Contains("Sound: enemy_die", Game.Output);
        Host.Wait(0.6f);
        Assert.True(walker == null);
        Assert.Equal(2, Object.FindObjectsOfType<Coin>().Length);
        Assert.Single(Object.FindObjectsOfType<Beam>());
        Assert.Single(Object.FindObjectsOfType<Life>());
    }

    [Fact]
    public void AreaOfDeathRemovesTheEnemy()
    {
        Game.Load("MainGameScene");
        // Touching AreaDeath removes the flyer with no wait, so GameObject.Find no longer finds
        // it.
        Host.Click("EnemyFlyer", "OnTriggerEnter2D", "AreaDeath");
        Assert.Null(GameObject.Find("EnemyFlyer"));
    }
}

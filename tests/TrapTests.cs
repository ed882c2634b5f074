/*
 * Runs level traps in the main game scene and checks where they are after set waits: moving and
 * turning saws, spikes and a spider on a rope, a saw that drops when the player passes, a spider
 * that waits for the player, a tree gun's volleys and a tree monster's bite. Waits add up within a
 * test, so each assert is read at the running total of the waits before it. Level 1-1 is the
 * default; the waiting spider is tested in level 1-2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The traps of a level
public class TrapTests
{
    private static Transform Find(string name)
    {
        return GameObject.Find(name).transform;
    }

    private static float[] BulletAngles()
    {
        // Angles are rounded and sorted so the comparison does not depend on spawn order or float
        // error; a bullet aimed at -30 degrees reads as 330.
        return Object.FindObjectsOfType<BulletTreeGun>().Select(b => Mathf.Round(b.transform.eulerAngles.z)).OrderBy(z => z).ToArray();
    }

    [Fact]
    public void TrapsMoveAlongTheirPathsAndTurn()
    {
        Game.Load("MainGameScene");
        Host.Wait(1);
        // At 1 s the saw is near x -2 and its blade has turned past 45 degrees; the spider hangs
        // near y -2 with its rope scaled to about 2.
        Assert.InRange(Find("TrapSaw").position.x, -2.2f, -1.8f);
        Assert.True(Find("SawBlade").localEulerAngles.z > 45);
        Assert.InRange(Find("Spider").localPosition.y, -2, -1.9f);
        Assert.InRange(Find("Rope").localScale.y, 1.9f, 2);
        Host.Wait(0.6f);
        // The turning saw reads 180 degrees at 1.6 s and 0 at 3.1 s; the spikes sit at (6, 1.3) at
        // 2 s.
        Assert.Equal(180, Mathf.Round(Find("TrapSawRotation").eulerAngles.z));
        Host.Wait(0.4f);
        Assert.Equal(new Vector3(6, 1.3f), Find("TrapSpikes").position);
        Host.Wait(1.1f);
        Assert.Equal(0, Mathf.Round(Find("TrapSawRotation").eulerAngles.z));
    }

    [Fact]
    public void DroppingSawFallsOnceThePlayerCrossesItsLine()
    {
        Game.Load("MainGameScene");
        Transform saw = Find("TrapSawDrop");
        Host.Wait(0.5f);
        // Before the player crosses, the saw holds at y 4; moving the player past its line makes
        // it fall below 3.5 within 0.5 s with a solid collider.
        Assert.Equal(4, saw.position.y);
        Find("Songoku").position = new Vector3(-1, 0.6f);
        Host.Wait(0.5f);
        Assert.True(saw.position.y < 3.5f);
        Assert.False(saw.GetComponent<Collider2D>().isTrigger);
    }

    [Fact]
    public void DetectingSpiderWaitsForThePlayer()
    {
        Game.Load("MainGameScene", 1, 2);
        Host.Wait(2);
        // With no player near, the spider stays at -1 after 2 s; placing the player at (3, 1)
        // starts its drop.
        Assert.Equal(-1, Find("Spider").localPosition.y);
        Find("Songoku").position = new Vector3(3, 1);
        Host.Wait(1);
        Assert.True(Find("Spider").localPosition.y < -1.5f);
    }

    [Fact]
    public void TreeGunFiresOnItsBeatInItsPattern()
    {
        Game.Load("MainGameScene");
        TrapTreeGun gun = GameObject.Find("TrapTreeGun").GetComponent<TrapTreeGun>();
        // one volley alive at a time
        gun.timeAttack = 4;
        // The attack clip plays by 1.6 s, and by 1.8 s three bullets exist, straight up and 30
        // degrees to each side.
        Host.Wait(1.6f);
        Assert.Equal("TreeGun_Attack", gun.GetComponent<tk2dSpriteAnimator>().CurrentClip);
        Host.Wait(0.2f);
        Assert.Equal(new float[] { 0, 30, 330 }, BulletAngles());
        Transform bullet = Object.FindObjectsOfType<BulletTreeGun>().First(b => b.transform.eulerAngles.z == 0).transform;
        float y = bullet.position.y;
        Host.Wait(0.5f);
        // The straight bullet climbs more than one unit in 0.5 s, and by then the gun is back to
        // idle.
        Assert.True(bullet.position.y > y + 1);
        Assert.Equal("TreeGun_Idle", gun.GetComponent<tk2dSpriteAnimator>().CurrentClip);

        // A new pattern shows on a later volley: eight bullets 45 degrees apart, then a single
        // one.
        gun.attackType = AttackType.PhysicBulletRotation;
        Host.Wait(3.5f);
        Assert.Equal(new float[] { 0, 45, 90, 135, 180, 225, 270, 315 }, BulletAngles());
        gun.attackType = AttackType.PhysicBullet;
        Host.Wait(4);
        Assert.Equal(new float[] { 0 }, BulletAngles());
    }

    [Fact]
    public void TreeMonsterBitesOnItsBeat()
    {
        Game.Load("MainGameScene");
        Collider2D bite = GameObject.Find("TrapTreeMonster").GetComponent<Collider2D>();
        // The bite collider is off at start, on by 2.1 s and off again a second later.
        Assert.False(bite.enabled);
        Host.Wait(2.1f);
        Assert.True(bite.enabled);
        Host.Wait(1);
        Assert.False(bite.enabled);
    }
}

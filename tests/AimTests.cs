/*
 * Scripted mouse drags check the aiming flow. Holding and dragging slows time, drains health,
 * zooms the camera and draws the dotted arc, and release launches the player opposite the drag.
 * Further tests cover the launch-force cap from the Kecepatan level, the lower launch cost from
 * Tambah Darah levels, and that an empty health bar blocks any new launch.
 */
using UnityEngine;
using Xunit;

public class AimTests : Play
{
    [Fact]
    public void DraggingSlowsTimeShowsTheArcDrainsHealthAndZoomsThenReleaseLaunchesOppositeTheDrag()
    {
        StartGame();
        Run("down 960 540", "wait 2", "move 860 440", "wait 20");
        var start = Player.transform.position;

        Assert.Equal(0.05f, Time.timeScale);
        Assert.True(Gm.berapaHp < 100);
        Assert.True(Gm.cam.orthographicSize < 10);
        var dots = GameObject.Find("Dots");
        Assert.NotNull(dots);
        var trajectory = Find<Trajectory>();
        // The sixth dot (child index 5) lies on the projectile path at t = 5 × dotSpacing, so it
        // must equal start + force·t + gravity·t²/2 to three decimals.
        float t = 5 * trajectory.dotSpacing;
        Vector2 expected = (Vector2)start + GameManager.force * t + Physics2D.gravity * (t * t / 2);
        Assert.Equal(expected.x, dots.transform.GetChild(5).position.x, 3);
        Assert.Equal(expected.y, dots.transform.GetChild(5).position.y, 3);

        float before = Gm.berapaHp;
        Run("up", "wait 1");
        var velocity = Body.velocity;
        // The drag went from (960,540) to (860,440), which is left and down in screen space, so
        // the launch must point right and up.
        Assert.True(velocity.x > 0 && velocity.y > 0);
        Assert.Equal(GameManager.force.x, velocity.x, 3);
        // A launch costs 100 health, floored at zero; aiming has already drained some, so Max
        // stops the expected value going negative.
        Assert.Equal(System.Math.Max(0, before - 100), Gm.berapaHp, 3);
        Assert.Null(GameObject.Find("Dots"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LaunchForceIsCappedByTheKecepatanLevel()
    {
        StartGame(("Kecepatan", 2));
        Launch(-600, -600);
        // At Kecepatan level 2 the cap is (7 + 0.5 × 2) × 4 = 32; the long drag asks for more than
        // that, so the magnitude lands exactly on the cap.
        Assert.Equal((7 + 0.5f * 2) * 4, GameManager.force.magnitude, 3);
    }

    [Fact]
    public void TambahDarahLevelsLowerTheLaunchCost()
    {
        StartGame(("Tambah Darah", 5));
        Run("down 960 540", "wait 2", "move 960 440", "wait 10");
        float before = Gm.berapaHp;
        Run("up", "wait 1");
        // At Tambah Darah level 5 the cost is 100 × (1 − 0.12 × 5) = 40 health instead of 100.
        Assert.Equal(before - 100 * (1 - 0.12f * 5), Gm.berapaHp, 2);
    }

    [Fact]
    public void WithNoHealthLeftThereIsNoLaunch()
    {
        StartGame();
        // This straight-up launch empties the bar, and the three waited frames leave the player
        // falling with 0 health.
        Launch(0, -100);
        Run("wait 3");
        Assert.Equal(0, Gm.berapaHp);
        var velocity = Body.velocity;
        Launch(0, -300);
        // With no health the second drag never starts aiming, so time is not slowed and gravity
        // keeps pulling the falling velocity further down.
        Assert.False(GameManager.apakah_tekan);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Body.velocity.y < velocity.y);
    }
}

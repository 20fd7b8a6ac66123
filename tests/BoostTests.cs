/*
 * Boost tests press the Boost button with Auto Mantul at level 1 and check the boost flight. The
 * player flies at speed 30 toward the nearest placed enemy with gravity off, and the boost ends on
 * time and starts its cooldown overlay. Further tests cover a boost with no enemies while a
 * friendly rocket is out, and show that thorny enemies and enemy rockets do not harm a boosting
 * player.
 */
using UnityEngine;
using Xunit;

public class BoostTests : Play
{
    [Fact]
    public void BoostFliesAtThirtyTowardTheNearestEnemyWithoutGravityThenEndsAndCoolsDown()
    {
        StartGame(("Auto Mantul", 1));
        ClearEnemies();
        // Ten enemies in a far row at y = 38 plus one at (6,6) make the near one the target, which
        // is why the velocity must point up and to the right.
        for (int i = 0; i < 10; i++) Place(0, -90 + 20 * i, 38);
        Place(0, 6, 6);
        float clicked = Time.time;
        Run("click Boost", "wait 3");
        Assert.True(Boost_Button.LagiBoost);
        Assert.False(GameManager.apakah_tekan);
        Assert.Equal(0, Body.gravityScale);
        Assert.Equal(30, Body.velocity.magnitude, 1);
        Assert.True(Body.velocity.x > 0 && Body.velocity.y > 0);

        WaitFor(() => !Boost_Button.LagiBoost, 60 * 7);
        // At Auto Mantul level 1 the boost lasts roughly 6.45 to 6.6 seconds after the click.
        Assert.InRange(Time.time - clicked, 6.45f, 6.6f);
        Assert.Equal(1, Body.gravityScale);
        var overlay = GameObject.Find("Boost_CD");
        Run("wait 60");
        // Sixty frames into the cooldown the overlay has shrunk only a little from full height,
        // and after 1800 more frames it is hidden.
        Assert.InRange(overlay.transform.localScale.y, 0.9f, 0.99f);
        Run("wait 1800");
        Assert.False(overlay.activeSelf);
    }

    [Fact]
    public void WithNoEnemyLeftTheBoostRunsOutAndAFriendlyRocketFliesOnWithoutAnException()
    {
        StartGame(("Auto Mantul", 1));
        ClearEnemies();
        // The friendly rocket is built from the prefab held by the player's Pergerakan_Pemain and
        // enabled by hand, so it is flying while no enemy exists to home on.
        var rocket = Object.Instantiate(Player.GetComponent<Pergerakan_Pemain>().Rudal_baik, new Vector3(0, 5, 0), Quaternion.identity);
        rocket.GetComponent<Rudal_Script>().enabled = true;
        Run("click Boost");
        WaitFor(() => !Boost_Button.LagiBoost, 60 * 7);
        Assert.Equal(1, Body.gravityScale);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ABoostingPlayerPassesAThornyEnemyAndLives()
    {
        StartGame(("Auto Mantul", 1));
        // Enemy kind 1 is the thorny one; it sits at (0,4) directly on the boost path.
        var thorny = Place(1, 0, 4);
        Run("click Boost");
        WaitFor(() => thorny == null, 60);
        Assert.False(Gm.Apakah_Mati);
    }

    [Fact]
    public void AnEnemyRocketLeavesABoostingPlayerAlone()
    {
        StartGame(("Auto Mantul", 1));
        // The far kind-4 enemy only owns the rocket; the rocket is parented under it and placed at
        // (0,2.5), between the player and the (0,5) enemy the boost heads for.
        var launcher = Place(4, -60, 30);
        Place(0, 0, 5);
        var rocket = Object.Instantiate(launcher.Rudal, new Vector3(0, 2.5f, 0), Quaternion.identity);
        rocket.transform.parent = launcher.transform;
        rocket.GetComponent<Rudal_Script>().enabled = true;
        Run("click Boost");
        // The test waits until the rocket's sprite is switched off, then a few frames more, and
        // the player must still exist and be alive.
        WaitFor(() => !rocket.GetComponent<SpriteRenderer>().enabled, 60);
        Run("wait 5");
        Assert.NotNull(Player);
        Assert.False(Gm.Apakah_Mati);
    }
}

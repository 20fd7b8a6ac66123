/*
 * Rocket tests show that an enemy rocket homes on and kills the player, and that with Roket at
 * level 8 a friendly rocket homes on and destroys the nearest placed enemy.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RocketTests : Play
{
    [Fact]
    public void AnEnemyRocketHomesOnThePlayerAndKillsIt()
    {
        StartGame();
        // The test waits up to seven seconds for any enemy rocket to be enabled, then checks that
        // ten frames later it is closer to the player.
        WaitFor(() => Object.FindObjectsOfType<Rudal_Script>().Any(r => r.enabled), 60 * 7);
        var rocket = Object.FindObjectsOfType<Rudal_Script>().First(r => r.enabled);
        float distance = Vector2.Distance(rocket.transform.position, Player.transform.position);
        Run("wait 10");
        Assert.True(Vector2.Distance(rocket.transform.position, Player.transform.position) < distance);
        WaitFor(() => Gm.Apakah_Mati, 60 * 5);
    }

    [Fact]
    public void AFriendlyRocketHomesOnTheNearestEnemyForTwoHundred()
    {
        StartGame(("Roket", 8));
        ClearEnemies();
        // With the other enemies cleared, the one at (8,8) is nearer than the one at (−40,30), so
        // it is the rocket's target.
        Place(0, -40, 30);
        var nearest = Place(0, 8, 8);
        WaitFor(() => nearest == null, 60 * 22);
        Assert.Contains("Score: SCORE: 400", Show());
    }
}

/*
 * HUD tests read the FPS, money and health text at the start of a game. They check that a hit sets
 * the camera's private Lagi_shake flag, and that after a long flight the camera is centred on the
 * player at x and 2 units above it.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class HudTests : Play
{
    [Fact]
    public void TheHudShowsFpsHealthAndMoneyAndTheCameraFollowsThePlayerAndShakesOnHits()
    {
        StartGame();
        Run("wait 30");
        var shown = Show();
        // The FPS label must read 60 or 64.
        Assert.Matches("FPS: FPS: 6[04]", shown);
        Assert.Contains("Uang: $0", shown);
        Assert.Contains("health bar: 1.00", shown);

        var camera = Find<Camera_Movement>();
        LaunchInto(0);
        Run("wait 1");
        Assert.True((bool)typeof(Camera_Movement).GetField("Lagi_shake", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(camera));

        Launch(-200, -200, 40);
        Run("wait 200");
        Assert.True(Player.transform.position.x > 25);
        Assert.Equal(Player.transform.position.x, camera.transform.position.x, 1);
        Assert.Equal(Player.transform.position.y + 2, camera.transform.position.y, 1);
    }
}

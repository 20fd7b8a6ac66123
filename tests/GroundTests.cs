/*
 * Ground tests show that a launch spends all health and that standing on ground refills it. They
 * also show that the teleport places the player at the arena spawn at rest, that lava kills, and
 * that during time stop lava acts as ground.
 */
using UnityEngine;
using Xunit;

public class GroundTests : Play
{
    [Fact]
    public void GroundHealsLavaKillsAndTheTeleportMovesThePlayerToTheArenaAtRest()
    {
        StartGame();
        // A full launch empties the bar on the next frame; landing back on ground refills it to
        // 100 within 90 frames.
        Launch(0, -100);
        Run("wait 1");
        Assert.Equal(0, Gm.berapaHp);
        Run("wait 90");
        Assert.Equal(100, Gm.berapaHp);
        Assert.True(Player.GetComponent<Pergerakan_Pemain>().Ada_diTanah);

        // A long down-left drag sends the player right, to the teleport, which leaves it at the
        // Teleport_Spawn x with zero velocity.
        Launch(-220, -220, 40);
        Run("wait 200");
        Assert.Equal(Gm.Teleport_Spawn.transform.position.x, Player.transform.position.x);
        Assert.Equal(Vector2.zero, Body.velocity);

        StartGame();
        Launch(146, -73);
        Run("wait 90");
        Assert.True(Gm.Apakah_Mati);
    }

    [Fact]
    public void DuringTimeStopLavaCountsAsGround()
    {
        StartGame(("TimeStop", 1));
        Run("click timestop", "wait 120");
        Assert.True(Gm.TimeStop);
        // This is the same launch that ends in lava death above, but with time stopped the player
        // lands and stays alive.
        Launch(146, -73);
        Run("wait 90");
        Assert.False(Gm.Apakah_Mati);
        Assert.True(Player.GetComponent<Pergerakan_Pemain>().Ada_diTanah);
        // On or beside the lava, within the contact skin.
        Assert.InRange(Player.transform.position.x, -15.6f, -8.4f);
    }
}

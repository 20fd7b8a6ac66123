/*
 * Pause tests use Escape and the Pause button to stop time and show the pause menu. Resume
 * restores time, and Restart reloads SampleScene. Menu returns to the Menu scene at normal speed,
 * where the character keeps turning. Other tests show that resuming keeps a flying player's
 * velocity and that pausing while aiming freezes the player instead of leaving aim slow motion
 * running.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PauseTests : Play
{
    [Fact]
    public void EscapePausesResumeRestoresRestartReloadsAndMenuGoesBackInNormalTime()
    {
        StartGame();
        Run("key Escape", "wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameManager.PauseGame);
        Assert.NotNull(GameObject.Find("Pause_Menu"));

        Run("click Resume", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameManager.PauseGame);
        Assert.Null(GameObject.Find("Pause_Menu"));

        Run("click Pause", "wait 1");
        Assert.True(GameManager.PauseGame);
        // Restart reloads the scene, so the old GameManager is destroyed and Unity's overloaded ==
        // makes it compare equal to null.
        var before = Gm;
        Run("click Restart", "wait 2");
        Assert.True(before == null);
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);

        Run("click Pause", "click Menu", "wait 1");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        // The menu character still turning over five frames shows time is running again after
        // leaving from pause.
        var character = GameObject.Find("Karakter").transform;
        var turned = character.rotation;
        Run("wait 5");
        Assert.NotEqual(turned, character.rotation);
    }

    [Fact]
    public void ResumeLeavesTheFlyingPlayersVelocityAsItWas()
    {
        StartGame();
        ClearEnemies();
        Launch(-200, -200);
        Run("wait 10");
        // Pausing and resuming twice, with five paused frames each time, must leave the velocity
        // exactly as it was before the pause.
        for (int i = 0; i < 2; i++)
        {
            Run("click Pause");
            var velocity = Body.velocity;
            Run("wait 5", "click Resume");
            Assert.Equal(velocity, Body.velocity);
        }
    }

    [Fact]
    public void EscapeWhileAimingStopsTimeAndThePlayerUntilResume()
    {
        StartGame();
        // Escape during a drag sets time to 0 rather than the 0.05 aim slow motion, so the player
        // must not move at all over 30 frames.
        Run("down 960 540", "wait 2", "move 760 340", "wait 5", "key Escape", "wait 1");
        Assert.Equal(0, Time.timeScale);
        var position = Player.transform.position;
        Run("wait 30");
        Assert.Equal(position, Player.transform.position);
        Run("click Resume", "wait 1");
        Assert.Equal(1, Time.timeScale);
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PauseTests : Play
{
    static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();

    [Fact]
    public void EscapePausesResumeRestoresRestartReloadsAndMenuGoesBack()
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
        var before = Gm;
        Run("click Restart", "wait 2");
        Assert.True(before == null);
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);

        Run("click Pause", "click Menu", "wait 1");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ResumeLeavesTheFlyingPlayersVelocityAsItWas()
    {
        StartGame();
        ClearEnemies();
        Launch(-200, -200);
        Run("wait 10");
        for (int i = 0; i < 2; i++)
        {
            Run("click Pause");
            var velocity = Body.velocity;
            Run("wait 5", "click Resume");
            Assert.Equal(velocity, Body.velocity);
        }
    }
}

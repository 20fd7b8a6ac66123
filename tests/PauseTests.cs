using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PauseTests : Play
{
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
}

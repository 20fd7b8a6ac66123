/*
 * Each named scene must run 120 frames without logging anything to EngineLoop.Errors.
 */
using UnityEngine;
using Xunit;

public class SceneTests : Play
{
    [Theory]
    [InlineData("Menu")]
    [InlineData("SampleScene")]
    [InlineData("TestHp")]
    public void EachSceneLoadsAndRunsWithoutAnException(string scene)
    {
        Host.Start(scene);
        Run("wait 120");
        Assert.Empty(EngineLoop.Errors);
    }
}

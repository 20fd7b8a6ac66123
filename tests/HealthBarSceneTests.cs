/*
 * In the TestHp scene the Minus and Plus buttons change health by a tenth per click, clamped to 0
 * to 1, and the bar eases to the new value over several frames instead of jumping.
 */
using Xunit;

public class HealthBarSceneTests : Play
{
    [Fact]
    public void PlusAndMinusTweenTheBarToTheClampedHealth()
    {
        Host.Start("TestHp");
        // Ten frames after three Minus clicks the bar is still moving; 30 frames later it shows
        // 0.70.
        Run("click Minus", "click Minus", "click Minus", "wait 10");
        Assert.DoesNotContain("health bar: 0.70", Show());
        Run("wait 30");
        Assert.Contains("health bar: 0.70", Show());

        // Five Plus clicks from 0.70 would pass 1, so the bar stops at 1.00; eleven Minus clicks
        // stop at 0.00.
        for (int i = 0; i < 5; i++) Run("click Plus");
        Run("wait 40");
        Assert.Contains("health bar: 1.00", Show());
        for (int i = 0; i < 11; i++) Run("click Minus");
        Run("wait 40");
        Assert.Contains("health bar: 0.00", Show());
    }
}

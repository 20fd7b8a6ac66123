/*
 * Enemy tests launch into placed enemies and read the HUD and GameManager. They cover the score as
 * combo times value, the money and healing paid per kill, the combo falling back to 1X, and the
 * combo growing up to its Max Combo cap. They also cover the Uang Bonus money, thorny enemies with
 * and without Anti duri, the healer that refills the bar and the black enemy that empties it and
 * stops the player.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
    [Fact]
    public void HittingAnEnemyScoresComboTimesValuePaysHealsAndTheComboFallsBack()
    {
        StartGame(("Max Combo", 1));
        LaunchInto(0);

        var shown = Show();
        // One kill at combo 2X scores 200, pays $70 and leaves health at 25.
        Assert.Contains("Score: SCORE: 200", shown);
        Assert.Contains("Bonus: 2X", shown);
        Assert.Contains("Uang: $70", shown);
        Assert.Equal(1, Gm.berapa_bunuh);
        Assert.Equal(25, Gm.berapaHp);

        // After 200 idle frames the combo is back at 1X, and the next kill again scores at 2X,
        // bringing the total from 200 to 400.
        Run("wait 200");
        Assert.Contains("Bonus: 1X", Show());
        LaunchInto(0);
        shown = Show();
        Assert.Contains("Bonus: 2X", shown);
        Assert.Contains("Score: SCORE: 400", shown);
    }

    [Fact]
    public void TheComboGrowsPerHitUpToTwoPlusTwoPerMaxComboLevel()
    {
        StartGame(("Max Combo", 1));
        // Three enemies are stacked on the path of a straight-up launch and hit one after another
        // at combos 2X, 3X and 4X, giving 200 + 300 + 400 = 900. At Max Combo level 1 the cap is 2
        // + 2 × 1 = 4.
        var enemies = new[] { Place(0, 0, 1.9f), Place(0, 0.2f, 2.2f), Place(0, -0.2f, 2.5f) };
        Launch(0, -100);
        WaitFor(() => System.Array.TrueForAll(enemies, e => e == null), 60);

        var shown = Show();
        Assert.Contains("Score: SCORE: 900", shown);
        Assert.Contains("Bonus: 4X", shown);
        Assert.Contains("Uang: $240", shown);
    }

    [Fact]
    public void UangBonusDoublesTheComboPartAndACoinPaysTwoHundredTimesHalfTheCombo()
    {
        StartGame(("Uang Bonus", 1));
        LaunchInto(5);
        // The expected money is 50, plus the combo part 20 doubled by Uang Bonus, plus 200 for the
        // coin.
        Assert.Equal(50 + 20 * 2 + 200, Gm.UANG);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AThornyEnemyKillsThePlayerUnlessAntiDuriIsBought(bool antiDuri)
    {
        StartGame(("Anti duri", antiDuri ? 1 : 0));
        // The thorny enemy at (0,2.5) lies on the straight-up path, so it either kills the player
        // or, with Anti duri, is itself destroyed.
        var thorny = Place(1, 0, 2.5f);
        Launch(0, -100);
        Run("wait 40");
        Assert.Equal(!antiDuri, Gm.Apakah_Mati);
        Assert.Equal(antiDuri, thorny == null);
    }

    [Fact]
    public void AHealerRestoresTheWholeBar()
    {
        StartGame();
        LaunchInto(3);
        Assert.Equal(100, Gm.berapaHp);
    }

    [Fact]
    public void ABlackEnemyTakesTheWholeBarAndStopsThePlayer()
    {
        StartGame();
        LaunchInto(7);
        Assert.Equal(0, Gm.berapaHp);
        Assert.Equal(Vector2.zero, Body.velocity);
    }
}

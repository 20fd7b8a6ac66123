/*
 * Death tests hit one enemy and then die in lava. They check the death frame's score, combo, high
 * score and BARU marker, the money and high score saved in PlayerPrefs, and the experience
 * count-up that fills the level bar. Another test shows that a lower score leaves a saved high
 * score in place.
 */
using UnityEngine;
using Xunit;

public class DeathTests : Play
{
    void HitOneEnemyThenDieInLava()
    {
        // The first launch kills one kind-0 enemy; after 90 frames, the (146,−73) launch is the
        // same one GroundTests shows ending in lava.
        LaunchInto(0);
        Run("wait 90");
        Launch(146, -73);
        WaitFor(() => Gm.Apakah_Mati, 90);
    }

    [Fact]
    public void TheDeathFrameShowsTheResultsCountsUpFillsTheExpBarAndSavesMoney()
    {
        StartGame();
        HitOneEnemyThenDieInLava();
        var shown = Show();
        Assert.Contains("score: Score: 200", shown);
        Assert.Contains("combo: 2X", shown);
        Assert.Contains("highscore: HighScore: 200", shown);
        Assert.Contains("baru: BARU!", shown);
        Assert.Equal(200, PlayerPrefs.GetInt("HighScore"));
        // The 70 money earned from the hit is saved to PlayerPrefs once the player dies.
        Assert.Equal(70, PlayerPrefs.GetInt("Uang"));

        // Once 300 frames have passed the count-up has finished: +1 for the kill and +2 for the
        // 200 score, +3 in all.
        Run("wait 300");
        shown = Show();
        Assert.Contains("jumlah_bunuh: +1", shown);
        Assert.Contains("jumlah_score: +2", shown);
        Assert.Contains("total: +3", shown);
        Assert.True(GameObject.Find("Level_bar").transform.GetChild(1).localScale.x > 0);
    }

    [Fact]
    public void ALowerScoreKeepsTheSavedHighScore()
    {
        // A saved high score of 1000 beats this run's 200, so it is shown and kept, and no BARU
        // marker appears.
        StartGame(("HighScore", 1000));
        HitOneEnemyThenDieInLava();
        var shown = Show();
        Assert.Contains("highscore: HighScore: 1000", shown);
        Assert.DoesNotContain("baru", shown);
        Assert.Equal(1000, PlayerPrefs.GetInt("HighScore"));
    }
}

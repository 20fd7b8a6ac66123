/*
 * Spawn tests count the enemies under Musuh_ by prefab. They check that none start in the band
 * from x = 50 to 20 past the player, and that after a long flight either way new enemies appear
 * beyond x = 50 near the edge 25 units ahead of the player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpawnTests : Play
{
    /// <summary>
    /// Count matches children named after the prefab plus "(Clone)", the name Unity gives an
    /// instantiated copy.
    /// </summary>
    static int Count(string kind) => GameObject.Find("Musuh_").transform.Cast<Transform>().Count(t => t.name == kind + "(Clone)");

    [Fact]
    public void TheGameSpawnsEachKindInItsCountAndNewEnemiesAppearAtTheEdgeAsThePlayerMoves()
    {
        StartGame();
        // The expected count for each prefab index in Musuh_Prefab; each kind may have one extra.
        var counts = new[] { 100, 25, 10, 20, 10, 7, 15, 20 };
        for (int i = 0; i < counts.Length; i++) Assert.InRange(Count(Gm.Musuh_Prefab[i].name), counts[i], counts[i] + 1);
        var musuh = GameObject.Find("Musuh_").transform;
        Assert.True(musuh.Cast<Transform>().All(t => t.position.x <= 50 || t.position.x >= Player.transform.position.x + 20));

        foreach (int side in new[] { 1, -1 })
        {
            StartGame();
            musuh = GameObject.Find("Musuh_").transform;
            var old = musuh.Cast<Transform>().ToList();
            // A drag toward −side launches toward side, and 200 frames later the player is more
            // than 25 units out that way.
            Launch(-200 * side, -200, 40);
            Run("wait 200");
            float edge = Player.transform.position.x + 25 * side;
            Assert.True(side * Player.transform.position.x > 25);
            // At least one new enemy must lie beyond x = 50 on that side, less than 1 unit past
            // the edge 25 units ahead of the player.
            Assert.Contains(musuh.Cast<Transform>().Except(old), t => side * t.position.x > 50 && side * (t.position.x - edge) < 1);
        }
    }
}

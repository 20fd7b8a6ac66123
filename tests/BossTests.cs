/*
 * Boss tests put the player at x = 40, which starts the round boss fight. They check the zoom, the
 * closing doors, the typed dialog, the health bar after a hit and the kill score. Another test
 * watches the boss cycle through its modes, fire rockets and shake the camera, reading the private
 * Lagi_shake and shakeMagnitude fields of Camera_Movement by reflection. The gate test shows the
 * Gerbang object is removed on leaving only when Kunci aneh was bought.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BossTests : Play
{
    /// <summary>
    /// Set by IntoTheArena, which every fight test calls first.
    /// </summary>
    Boss_Bulat_Trigger fight;

    void IntoTheArena()
    {
        StartGame();
        fight = Find<Boss_Bulat_Trigger>();
        // Standing at (40,2) triggers the arena; the first test then checks that the player was
        // moved to the Teleport_Spawn x.
        Player.transform.position = new Vector3(40, 2, 0);
        Run("wait 2");
    }

    /// <summary>Launches at full force on the low arc that passes through the target.</summary>
    void LaunchAt(Vector3 target)
    {
        // A launch speed of 28 and gravity of 9.81 are assumed. The low-arc angle is θ = atan((v²
        // − √(v⁴ − g(g·x² + 2·y·v²))) / (g·x)), so the target must be in reach or the root has no
        // real value. The drag is the opposite of the launch, hence the negated components, and
        // 300 is the full-force drag length.
        Vector2 d = target - Player.transform.position;
        double v = 28, g = 9.81, x = System.Math.Abs(d.x);
        double theta = System.Math.Atan((v * v - System.Math.Sqrt(v * v * v * v - g * (g * x * x + 2 * d.y * v * v))) / (g * x));
        Launch((int)(-300 * System.Math.Cos(theta) * System.Math.Sign(d.x)), (int)(-300 * System.Math.Sin(theta)));
    }

    /// <summary>
    /// The boss only takes a hit in the Diam and Roket modes, so the tests wait for one of these
    /// before launching.
    /// </summary>
    bool Hittable => fight.Mode_Apa == "Diam" || fight.Mode_Apa == "Roket";

    [Fact]
    public void TheFightZoomsOutClosesTheDoorsTypesTheDialogTakesHitsAndTheBossDiesForOneHundredThousand()
    {
        IntoTheArena();
        Assert.Equal(Gm.Teleport_Spawn.transform.position.x, Player.transform.position.x);
        Assert.True(Gm.ApakahLagiLawanBoss);
        Run("wait 60");
        Assert.True(Gm.cam.orthographicSize > 10);
        Assert.Equal(1, fight.pintu.transform.GetChild(0).localScale.y, 2);
        // The dialog types letter by letter, so the text shown must be a non-empty prefix of
        // "Siapa kamu?".
        Assert.True(fight.text.text.Length > 0 && "Siapa kamu?".StartsWith(fight.text.text));

        WaitFor(() => fight.Sudah_story && Hittable, 60 * 30);
        LaunchAt(fight.Boss_Bulat.transform.position);
        WaitFor(() => fight.Darah < fight.max_darah, 120);
        // One hit takes the boss from 650 to 640, so the bar's x scale is 640/650 ≈ 0.985.
        Assert.Equal(640 / 650f, fight.Darah_board.transform.localScale.x, 3);

        fight.Darah = 10; // as after many more hits
        WaitFor(() => Player.GetComponent<Pergerakan_Pemain>().Ada_diTanah && Hittable, 60 * 30);
        LaunchAt(fight.Boss_Bulat.transform.position);
        WaitFor(() => !fight.Boss_Bulat.activeSelf, 120);
        Assert.Equal(0, fight.Darah_board.transform.localScale.x);
        Assert.False(Gm.ApakahLagiLawanBoss);
        Assert.Contains("Score: SCORE: 200000", Show()); // 100000 at combo 2
        Run("wait 60");
        Assert.Equal(0, fight.pintu.transform.GetChild(0).localScale.y, 2);
    }

    [Fact]
    public void TheBossGoesThroughSpikeRocketAndStillModesFiresRocketsAndShakesTheCameraOnWallsByItsSpeed()
    {
        IntoTheArena();
        var shaking = typeof(Camera_Movement).GetField("Lagi_shake", BindingFlags.NonPublic | BindingFlags.Instance);
        var strength = typeof(Camera_Movement).GetField("shakeMagnitude", BindingFlags.NonPublic | BindingFlags.Instance);
        var camera = Find<Camera_Movement>();
        var modes = new HashSet<string>();
        bool rocketFlew = false, shookOnWall = false;
        // The loop runs for at most 90 seconds of frames and stops early once four modes, a flying
        // boss rocket and a wall shake have all been seen.
        for (int i = 0; i < 60 * 90 && !(modes.Count == 4 && rocketFlew && shookOnWall); i++)
        {
            Run("wait 1");
            modes.Add(fight.Mode_Apa);
            rocketFlew |= Object.FindObjectsOfType<Rudal_Script>().Any(r => r.apakah_boss && r.enabled && r.GetComponent<Rigidbody2D>().velocity.magnitude > 0);
            shookOnWall |= fight.Mode_Apa == "Berduri" && (bool)shaking.GetValue(camera) && (float)strength.GetValue(camera) > 1; // speed 100 gives 100/60
        }
        // The modes seen must include Berduri, Roket and Diam.
        Assert.Superset(new HashSet<string> { "Berduri", "Roket", "Diam" }, modes);
        Assert.True(rocketFlew);
        Assert.True(shookOnWall);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LeavingTheGateRemovesItOnlyWithKunciAneh(bool bought)
    {
        StartGame(("Kunci aneh", bought ? 1 : 0));
        // The player is placed at the gate at (575, 11.5) and, after settling for 60 frames, is
        // launched straight up and out.
        Player.transform.position = new Vector3(575, 11.5f, 0);
        Run("wait 60");
        Launch(0, -300);
        Run("wait 30");
        Assert.Equal(bought, GameObject.Find("Gerbang") == null);
    }
}

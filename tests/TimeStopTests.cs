/*
 * Time-stop tests start the effect from the timestop button and check its lens and colour effects.
 * They show that a launch during it costs little health, and that enemies touched while time is
 * stopped are only marked, then all explode and score once it ends. The cooldown overlay must
 * clear after about a minute, and enemy rockets must stand still while time is stopped.
 */
using UnityEngine;
using Xunit;

public class TimeStopTests : Play
{
    [Fact]
    public void TimeStopRunsItsEffectsMarksTouchedEnemiesThatExplodeTogetherFreesLaunchesThenCoolsDown()
    {
        StartGame(("TimeStop", 1));
        var enemy = Place(0, 0, 2.5f);
        // Real time is used because time stop changes game time; the effect must end 4.9 to 5.2
        // real seconds after the click.
        float clicked = Time.realtimeSinceStartup;
        Run("click timestop", "wait 30");
        var pp = Find<PostProcess>();
        Assert.True(Gm.TimeStop);
        Assert.True(pp.lensDistortion.intensity.value < 0);
        Assert.True(pp.colorGrading.saturation.value < 0);

        // The lens effect shakes the camera, which moves the aim, until it settles.
        Run("wait 90");
        // During time stop, a straight-up launch leaves health above 90. The enemy at (0,2.5) is
        // marked Kenak_waktu_timestop but not destroyed, and no score is added yet.
        Launch(0, -100);
        Run("wait 1");
        Assert.True(Gm.berapaHp > 90);
        WaitFor(() => enemy.Kenak_waktu_timestop, 60);
        Assert.True(enemy != null);
        Assert.Contains("SCORE: 0", Show());

        WaitFor(() => !Gm.TimeStop, 60 * 6);
        Assert.InRange(Time.realtimeSinceStartup - clicked, 4.9f, 5.2f);
        // One frame after time stop ends the marked enemy is destroyed and scores 200, and the
        // cooldown flag and TimeStop_CD overlay are set.
        Run("wait 1");
        Assert.True(enemy == null);
        Assert.Contains("SCORE: 200", Show());
        Assert.True(Gm.Kurangin_Timestop);
        Assert.True(GameObject.Find("TimeStop_CD").activeSelf);

        // After 3660 more frames time stop can be used again and the overlay is gone.
        Run("wait 3660");
        Assert.True(Gm.boleh_timestop);
        Assert.Null(GameObject.Find("TimeStop_CD"));
    }

    [Fact]
    public void EnemyRocketsStandStillDuringTimeStop()
    {
        StartGame(("TimeStop", 1));
        var launcher = Place(4, -60, 30);
        var rocket = Object.Instantiate(launcher.Rudal, new Vector3(0, 8, 0), Quaternion.identity);
        rocket.transform.parent = launcher.transform;
        rocket.GetComponent<Rudal_Script>().enabled = true;
        Run("wait 5");
        // Before time stop the rocket flies at speed 8; after it starts, the rocket's velocity is
        // zero and its height stays the same for 30 frames.
        Assert.Equal(8, rocket.GetComponent<Rigidbody2D>().velocity.magnitude, 2);

        Run("click timestop", "wait 2");
        var position = rocket.transform.position;
        Run("wait 30");
        Assert.Equal(Vector2.zero, rocket.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(position.y, rocket.transform.position.y);
    }
}

using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's host as a new run of the program would, with no saved PlayerPrefs.</summary>
public abstract class Play
{
    readonly StringWriter output = new StringWriter();
    protected readonly Host Host;

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Boost_Button.LagiBoost = false;
        GameManager.apakah_tekan = false;
        Host = new Host(output);
    }

    protected void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    /// <summary>What the `show` command prints now.</summary>
    protected string Show()
    {
        output.GetStringBuilder().Clear();
        Host.Run("show");
        return output.ToString();
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static GameManager Gm => Find<GameManager>();
    protected static GameObject Player => GameObject.Find("Pemain");
    protected static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();

    /// <summary>The game scene with these saved values, after the player has landed.</summary>
    protected void StartGame(params (string key, int value)[] saved)
    {
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Host.Start("SampleScene");
        Run("wait 30");
    }

    /// <summary>Drags from the screen centre by (dx, dy) pixels, holds, and releases.</summary>
    protected void Launch(int dx, int dy, int hold = 10)
        => Run("down 960 540", "wait 2", $"move {960 + dx} {540 + dy}", $"wait {hold}", "up");

    /// <summary>Leaves only the enemies a test places, as a level with none nearby would.</summary>
    protected void ClearEnemies()
    {
        foreach (Transform enemy in GameObject.Find("Musuh_").transform) Object.Destroy(enemy.gameObject);
        Run("wait 1");
    }

    /// <summary>An enemy of GameManager's prefab kind (0 biasa, 1 berduri, 2 ungu, 3 penyembuh, 4 rudal, 5 koin, 6 koin kecil, 7 hitam).</summary>
    protected static Musuh Place(int kind, float x, float y)
    {
        var enemy = Object.Instantiate(Gm.Musuh_Prefab[kind], new Vector3(x, y, 0), Quaternion.identity);
        enemy.transform.SetParent(GameObject.Find("Musuh_").transform);
        return enemy.GetComponent<Musuh>();
    }

    /// <summary>Places an enemy of the kind just above the player and launches up into it.</summary>
    protected void LaunchInto(int kind)
    {
        var enemy = Place(kind, 0, 2.5f);
        Launch(0, -100);
        WaitFor(() => enemy == null, 60);
    }

    /// <summary>Runs frames until the condition holds, at most the given number.</summary>
    protected void WaitFor(System.Func<bool> condition, int frames)
    {
        for (int i = 0; i < frames && !condition(); i++) Run("wait 1");
        Assert.True(condition());
    }
}

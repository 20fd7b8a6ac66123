using System.IO;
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
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh PlayerPrefs file, online, with time running and no Unity Ads, and
/// drives the host's scenes with its commands.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter printed = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Advertisement.Initialize(null);
        Console.SetOut(printed);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Do(command);
    }

    protected static void Shoot() => Run("press F", "wait 1.1", "release F");

    protected static GameObject Find(string name) => Host.Live(name);

    protected static bool IsOpen(string name) => Host.Live(name) != null;

    protected static string Shown(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

    /// <summary>How many times the stand-ins printed this line (an ad, a sound, an address).</summary>
    protected int Count(string line) => printed.ToString().Split('\n').Count(l => l.Trim() == line);
}

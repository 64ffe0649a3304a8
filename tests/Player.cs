using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the host's command runner, as a player does.</summary>
static class Player
{
    /// <summary>A new program start with only the given saved values ("key=value").</summary>
    public static Runner Start(string scene = "SelectRace", params string[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var pref in prefs)
            PlayerPrefs.SetString(pref.Split('=')[0], pref.Split('=')[1]);
        StarManager.started = false;
        MenuScript.cloudsPositions = null;
        AdsManager.interstitialCount = AdsManager.bonusCoinsCount = 0;
        return new Runner(scene);
    }

    public static Runner Enter(this Runner runner, params string[] commands)
    {
        foreach (var command in commands)
            runner.Run(command);
        return runner;
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static string Text(string name) => Find<Text>(name).text;

    public static string[] Texts(string prefix) => Enumerable.Range(1, 5).Select(i => Text(prefix + i)).ToArray();

    public static string[] SavedField() => Enumerable.Range(1, 5).Select(i => PlayerPrefs.GetString("Racer" + i)).ToArray();

    public static void AssertStarsShowTheSavedRolls()
    {
        for (int row = 0; row < 5; row++)
        {
            var stars = GameObject.Find("Stars" + (row + 1)).GetComponentsInChildren<Image>();
            Assert.InRange(PlayerPrefs.GetInt("RowStat" + row), 0, 3);
            Assert.Equal(PlayerPrefs.GetInt("RowStat" + row), stars.Count(s => s.sprite.name == "star_on"));
        }
    }
}

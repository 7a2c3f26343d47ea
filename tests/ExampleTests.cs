/*
 * Runs the program's play-through twice on one data folder and checks that the second run
 * continues from the first. The first run's coin total, above 300, must carry over to the second
 * run. Its level states, earned star and map line must also follow from the first run's progress.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The game's start, played twice on one data folder.</summary>
public class ExampleTests : GameTest
{
    [Fact]
    public void ASecondStartGoesOnFromTheFirstOnesProgress()
    {
        string folder = Application.persistentDataPath;
        // The first line reports whether the data file was copied; the second run finds it already
        // saved.
        Assert.EndsWith("(first run)", Program.PlayThrough(folder)[0]);
        int coins = PlayerPrefs.GetInt("Coins");
        Assert.True(coins > 300);

        List<string> second = Program.PlayThrough(folder);
        Assert.EndsWith("already saved (no copy)", second[0]);
        Assert.DoesNotContain("unity in Android!!!>>>>>>>>>>>", Host.Logs);
        Assert.Contains(second, l => l.StartsWith("3 Map") && l.Contains("stars 1, lives 3, coins " + coins + ",") && l.EndsWith("fingertip off"));
        Assert.Contains(second, l => l.StartsWith("  World1: World1-1 passed *, World1-2 openable (1 star), World1-3A locked"));
        Assert.Contains(second, l => l.EndsWith("Star1 already earned (hidden)"));
        Assert.Contains(second, l => l.StartsWith("  reached the flag: World1-1 state 3, World1-2 state 1"));
    }
}

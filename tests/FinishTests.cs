/*
 * Checks what ends a level: the car hitting the finish or the probe, sent as "hit car ..."
 * commands. A finish is expected to show the success panel, brake the car and save progress in the
 * ATM, ALV and "<theme>_<level>" prefs. A probe hit blinks the probe and opens the crash panel.
 * Only the first of the two counts in a run.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FinishTests : GameTest
{
    [Fact]
    public void CarEnteringTheFinishOpensSuccessSavesTheNextLevelAndBrakes()
    {
        StartLevel();
        // Finishing level 1 is expected to store ALV 2, mark 1_2 done, and set the rear brake to
        // 20 with no motor torque.
        Do("frames 20", "hit car finish", "frames 30");
        Assert.Equal(1f, Get<UIWidget>("successPanel").alpha);
        Assert.False(Active("playScreen"));
        Assert.Equal(2, PlayerPrefs.GetInt("ALV"));
        Assert.Equal(1, PlayerPrefs.GetInt("1_2"));
        Assert.Equal(20f, Get<WheelCollider>("wheelRR").brakeTorque);
        Assert.Equal(0f, Get<WheelCollider>("wheelFL").motorTorque);
    }

    [Fact]
    public void LevelSeventyRollsOverToTheNextThemeButNotPastSeven()
    {
        // From theme 3 level 70, a finish should roll over to theme 4 level 1. At theme 7 the same
        // finish leaves 7 and 70 in place, and Next goes back to the main scene.
        PlayerPrefs.SetInt("ATM", 3);
        PlayerPrefs.SetInt("ALV", 70);
        Shell.Start();
        Do("click fastStart", "frames 20", "hit car finish");
        Assert.Equal(4, PlayerPrefs.GetInt("ATM"));
        Assert.Equal(1, PlayerPrefs.GetInt("ALV"));
        Assert.Equal(1, PlayerPrefs.GetInt("4_1"));
        PlayerPrefs.SetInt("ATM", 7);
        PlayerPrefs.SetInt("ALV", 70);
        Do("click successRestart", "frames 20", "hit car finish");
        Assert.Equal(7, PlayerPrefs.GetInt("ATM"));
        Assert.Equal(70, PlayerPrefs.GetInt("ALV"));
        Do("click successNext", "frames 1");
        Assert.Equal("main", Engine.loadedLevelName);
    }

    [Fact]
    public void FinishesUnlockThemesAtTheThresholdsWithOneEventEach()
    {
        // With levels 1 to 63 of theme 1 done, the asserts place theme 2's opening at the second
        // finish. Filling theme 2 then opens theme 3 but not theme 4.
        for (int i = 1; i <= 63; i++) PlayerPrefs.SetInt("1_" + i, 1);
        PlayerPrefs.SetInt("ATM", 1);
        PlayerPrefs.SetInt("ALV", 63);
        Shell.Start();
        Do("click fastStart", "frames 20", "hit car finish");
        Assert.Equal(0, PlayerPrefs.GetInt("T2"));
        Do("click successNext", "frames 20", "hit car finish");
        Assert.Equal(1, PlayerPrefs.GetInt("T2"));
        Assert.Equal(1, PlayerPrefs.GetInt("2_1"));
        for (int i = 1; i <= 70; i++) PlayerPrefs.SetInt("2_" + i, 1);
        Do("click successNext", "frames 20", "hit car finish");
        Assert.Equal(1, PlayerPrefs.GetInt("T3"));
        Assert.Equal(0, PlayerPrefs.GetInt("T4"));
        // Each theme must log its OPEN_THEME event exactly once across all three finishes.
        Assert.Single(Regex.Matches(Log, "OPEN_THEME THEME_02"));
        Assert.Single(Regex.Matches(Log, "OPEN_THEME THEME_03"));
    }

    [Fact]
    public void CrashOpensTheCrashPanelAndBlinksTheProbe()
    {
        StartLevel();
        // The probe's material is expected to alternate between blink and probe at the frame
        // counts below. The crash panel should be fully shown 46 frames after the hit.
        Do("frames 20", "hit car probe", "frames 1");
        Assert.Equal("blink", Get<MeshRenderer>("probe").material.name);
        Do("frames 15");
        Assert.Equal("probe", Get<MeshRenderer>("probe").material.name);
        Do("frames 20");
        Assert.Equal("blink", Get<MeshRenderer>("probe").material.name);
        Do("frames 10");
        Assert.Equal(1f, Get<UIWidget>("crashPanel").alpha);
        Assert.Equal(0f, Get<UIWidget>("successPanel").alpha);
    }

    [Fact]
    public void OnlyTheFirstOfFinishOrCrashCounts()
    {
        StartLevel();
        // Probe then finish: no success panel, and ALV stays 1. After the restart the order is
        // reversed, so the late probe hit neither blinks nor opens the crash panel.
        Do("frames 20", "hit car probe", "hit car finish", "frames 30");
        Assert.Equal(0f, Get<UIWidget>("successPanel").alpha);
        Assert.Equal(1, PlayerPrefs.GetInt("ALV"));
        Do("click crashRestart", "frames 22", "hit car finish", "hit car probe", "frames 30");
        Assert.Equal(0f, Get<UIWidget>("crashPanel").alpha);
        Assert.Equal("probe", Get<MeshRenderer>("probe").material.name);
        Assert.Equal(2, PlayerPrefs.GetInt("ALV"));
    }
}

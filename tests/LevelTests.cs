/*
 * Checks the level screens: level buttons in the theme panel, loading through the loader screen,
 * and sound prefs read at level start. It also covers the pause and settings panels, skipping a
 * level with an escape, and the success and crash buttons. Scenes are expected to be named
 * "T<theme>_L<two-digit level>", and the main menu is "main".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelButtonsShowNumbersLockAndLoadThroughTheLoadingScreen()
    {
        // Only level 2 is marked done besides level 1. Level 3's second child sprite is therefore
        // expected to be grey (84, 84, 84), and clicking it must not open the loader.
        PlayerPrefs.SetInt("1_2", 1);
        Shell.Start();
        Do("click theme1", "frames 1");
        Assert.Equal("05", Get<UILabel>("levelNumber5").text);
        Assert.Equal(new Color32(84, 84, 84, 255), (Color32)GameObject.Find("3").transform.GetChild(1).GetComponent<UISprite>().color);
        Do("click 3", "frames 1");
        Assert.False(Active("loaderBack"));
        Do("click 2");
        Assert.True(Active("loaderBack"));
        // The bar is taken while the loader is shown, so it can be checked after the frame that
        // loads the level. ALV is saved at the click, before that frame.
        UIProgressBar bar = Get<loadingCode>("LOADER").ldr;
        Assert.Equal(2, PlayerPrefs.GetInt("ALV"));
        Do("frames 1");
        Assert.Equal(1f, bar.value);
        Assert.Equal("T1_L02", Engine.loadedLevelName);
        Assert.True(Active("LevelManager"));
    }

    [Fact]
    public void LevelStartTakesSoundEffectsFromPrefsAndKeepsOneMusicObject()
    {
        // With both prefs at 1, the level's effects are expected off and the kept music object
        // silent.
        PlayerPrefs.SetInt("SFX", 1);
        PlayerPrefs.SetInt("MUSIC", 1);
        StartLevel();
        Assert.False(Get<levelControl>("LevelManager").sfxEn);
        Assert.False(Get<AudioSource>("DontDestroySound").isPlaying);
        // After a restart exactly one DontDestroySound may exist, and going to main must remove
        // it. The log is also expected to contain "Var".
        Do("click pause", "click pauseRestart", "frames 2");
        Assert.Single(Engine.objects, g => g.name == "DontDestroySound");
        Assert.Contains("Var", Log);
        Do("click pause", "click pauseMain", "frames 2");
        Assert.Equal("main", Engine.loadedLevelName);
        Assert.False(Active("DontDestroySound"));
    }

    [Fact]
    public void PauseAndSettingsPanelsOpenAndClose()
    {
        StartLevel();
        Do("click pause", "frames 1");
        Assert.True(Active("pausePanel"));
        Assert.False(Active("playScreen"));
        Do("click pauseContinue");
        Assert.False(Active("pausePanel"));
        Assert.True(Active("playScreen"));
        Do("click setting", "frames 1");
        Assert.True(Active("levelSettingPanel"));
        Assert.False(Active("playScreen"));
        Do("click closeSetting");
        Assert.False(Active("levelSettingPanel"));
        Assert.True(Active("playScreen"));
    }

    [Fact]
    public void SkipSpendsAnEscapeShowsAVideoAndLoadsTheNextLevel()
    {
        StartLevel();
        // A fresh install shows 30 of 30 escapes. A skip spends one, plays a video and loads level
        // 2 within two frames.
        Assert.Equal("(30/30)", Get<UILabel>("skipCount").text);
        Do("click skip");
        Assert.Contains("unityads: show video", Log);
        Assert.Equal(29, PlayerPrefs.GetInt("ESCAPE"));
        Do("frames 2");
        Assert.Equal("T1_L02", Engine.loadedLevelName);
        Assert.Equal("(30/29)", Get<UILabel>("skipCount").text);
    }

    [Fact]
    public void WithNoEscapesLeftSkipIsGreyAndDoesNothing()
    {
        // With no escapes, the skip button's collider must be off and its sprite grey, so a click
        // changes nothing.
        PlayerPrefs.SetInt("ESCAPE", 0);
        StartLevel();
        Assert.Equal("(30/0)", Get<UILabel>("skipCount").text);
        Assert.False(Get<BoxCollider>("skip").enabled);
        Assert.Equal(Color.gray, Get<UISprite>("skip").color);
        Do("click skip", "frames 2");
        Assert.Equal(0, PlayerPrefs.GetInt("ESCAPE"));
        Assert.Equal("T1_L01", Engine.loadedLevelName);
        Assert.DoesNotContain("unityads: show video", Log);
    }

    [Fact]
    public void NextAndRestartLoadTheSavedLevelAndMainGoesBack()
    {
        StartLevel();
        // Restart after a finish loads the saved ALV level, 2, not the level just played. Next
        // with ALV set to 9 loads level 9 and marks 1_9 done.
        Do("frames 20", "hit car finish", "click successRestart", "frames 1");
        Assert.Equal("T1_L02", Engine.loadedLevelName);
        PlayerPrefs.SetInt("ALV", 9);
        Do("frames 20", "click successNext", "frames 1");
        Assert.Equal("T1_L09", Engine.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("1_9"));
        Do("frames 20", "hit car probe", "click crashMain", "frames 1");
        Assert.Equal("main", Engine.loadedLevelName);
    }
}

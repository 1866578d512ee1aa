/*
 * Checks the menu and in-level settings screens: prefs stored before start must show up in the
 * popups and sprites, and each choice must be written back to its pref and applied to quality,
 * sound, control layout, wheel size and car colour. Tests seed PlayerPrefs, start the shell or a
 * level, open settings, then pick popup values or click buttons by name and read the prefs and
 * components afterwards.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void MenuSettingsRestoreThePopupsAndSaveChoices()
    {
        // Seeded values map to the popups as follows: QUALITY 1 is Medium, RTS 1 shows shadows
        // Off, ANCHOR 1 is Right, CONTROL 2 is Buttons and WSIZE 3 is the big wheel.
        PlayerPrefs.SetInt("QUALITY", 1);
        PlayerPrefs.SetInt("FIRST_SHADOW", 1);
        PlayerPrefs.SetInt("RTS", 1);
        PlayerPrefs.SetInt("ANCHOR", 1);
        PlayerPrefs.SetInt("CONTROL", 2);
        PlayerPrefs.SetInt("WSIZE", 3);
        Shell.Start();
        Do("click settingsButton", "frames 1");
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal("Medium", Get<UIPopupList>("quality").value);
        Assert.Equal("Off", Get<UIPopupList>("shadows").value);
        Assert.Equal("Right", Get<UIPopupList>("controlStyle").value);
        Assert.Equal("Buttons", Get<UIPopupList>("controlSelect").value);
        // The chosen wheel size shows at full alpha and the other at half.
        Assert.Equal(1f, Get<UISprite>("big").alpha);
        Assert.Equal(0.5f, Get<UISprite>("small").alpha);
        Do("pick controlSelect Tilt", "pick controlStyle Left", "pick shadows On", "click small");
        // Picks are saved back through the same mapping: Tilt gives CONTROL 1, Left gives ANCHOR
        // 0, shadows On gives RTS 0 and the small wheel gives WSIZE 1.
        Assert.Equal(1, PlayerPrefs.GetInt("CONTROL"));
        Assert.Equal(0, PlayerPrefs.GetInt("ANCHOR"));
        Assert.Equal(0, PlayerPrefs.GetInt("RTS"));
        Assert.Equal(1, PlayerPrefs.GetInt("WSIZE"));
        Assert.Equal(1f, Get<UISprite>("small").alpha);
    }

    [Fact]
    public void QualityChoiceAfterTheFirstTwoCallsSavesAndReloadsTheMenu()
    {
        Shell.Start();
        Do("click settingsButton", "frames 2");
        // Opening the menu must neither save a quality nor reload the scene, so AA_APPLY stays 0
        // and main has been loaded only once.
        Assert.Equal(0, PlayerPrefs.GetInt("AA_APPLY"));
        Assert.Single(Regex.Matches(Log, "scene main"));
        Do("pick quality High");
        // A real choice saves High as 2, sets AA_APPLY and reloads main on the next frame with
        // quality level 2.
        Assert.Equal(2, PlayerPrefs.GetInt("QUALITY"));
        Assert.Equal(1, PlayerPrefs.GetInt("AA_APPLY"));
        Do("frames 1");
        Assert.Equal(2, Regex.Matches(Log, "scene main").Count);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void SoundPopupsSaveAndSwitchTheLevelsEffectsAndMusic()
    {
        StartLevel();
        Assert.True(Get<AudioSource>("DontDestroySound").isPlaying);
        Do("click setting", "frames 1", "pick sfx Off", "pick music Off");
        // SFX and MUSIC store 1 for Off and 0 for On.
        Assert.Equal(1, PlayerPrefs.GetInt("SFX"));
        Assert.Equal(1, PlayerPrefs.GetInt("MUSIC"));
        Assert.False(Get<levelControl>("LevelManager").sfxEn);
        // Music Off stops the sound object that persists across scenes; On starts it again.
        Assert.False(Get<AudioSource>("DontDestroySound").isPlaying);
        Do("pick sfx On", "pick music On");
        Assert.True(Get<levelControl>("LevelManager").sfxEn);
        Assert.True(Get<AudioSource>("DontDestroySound").isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("MUSIC"));
    }

    [Fact]
    public void InLevelSettingsSaveControlsAndWheelSize()
    {
        PlayerPrefs.SetInt("WSIZE", 1);
        StartLevel();
        Do("click setting", "frames 1");
        // WSIZE 1 highlights the small label in yellow.
        Assert.Equal(Color.yellow, Get<UILabel>("smallLabel").color);
        Do("pick controlSelect Buttons", "pick controlStyle Right", "click big");
        Assert.Equal(2, PlayerPrefs.GetInt("CONTROL"));
        Assert.Equal(1, PlayerPrefs.GetInt("ANCHOR"));
        Assert.Equal(3, PlayerPrefs.GetInt("WSIZE"));
        Assert.Equal(Color.yellow, Get<UILabel>("bigLabel").color);
        Assert.Equal(0.5f, Get<UISprite>("small").alpha);
        Do("click closeSetting", "frames 1");
        // Closing settings applies the saved choices: Buttons mode shows the left-right buttons
        // instead of the wheel, anchored bottom right, and the big size makes the wheel texture
        // 300 wide.
        Assert.True(Active("leftRight"));
        Assert.False(Active("wheel"));
        Assert.Equal(UIAnchor.Side.BottomRight, Get<UIAnchor>("leftRight").side);
        Assert.Equal(300, Get<direksiyon_v1>("direksiyonControl").direksiyonTexture.GetComponent<UISprite>().width);
    }

    [Fact]
    public void CarColourIsPaintedSavedAndRestoredInTheNextLevel()
    {
        StartLevel();
        Do("click setting", "frames 1", "click colorBlue");
        // Comparing as Color32 checks the 0 to 255 channels rather than float colours.
        Color32 blue = new Color32(30, 60, 200, 255);
        Assert.Equal(blue, (Color32)Get<MeshRenderer>("body").material.color);
        // Each channel is saved separately, so G is stored as 60.
        Assert.Equal(60, PlayerPrefs.GetInt("car_body_G"));
        Do("click closeSetting", "click pause", "click pauseRestart", "frames 2");
        // The restarted level repaints the body from the saved channels.
        Assert.Equal(blue, (Color32)Get<MeshRenderer>("body").material.color);
    }

    [Fact]
    public void ControlLayoutFollowsAnchorAndRotateSwapsSides()
    {
        PlayerPrefs.SetInt("ANCHOR", 1);
        PlayerPrefs.SetInt("WSIZE", 1);
        StartLevel();
        // ANCHOR 1 places the wheel bottom right and mirrors the gas pedal to the bottom left with
        // x scale -1; WSIZE 1 makes the wheel 200 wide.
        Assert.Equal(UIAnchor.Side.BottomRight, Get<UIAnchor>("wheelHit").side);
        Assert.Equal(UIAnchor.Side.BottomLeft, Get<UIAnchor>("gas").side);
        Assert.Equal(-1f, Get<UIAnchor>("gas").transform.localScale.x);
        Assert.Equal(UIAnchor.Side.TopRight, Get<UIAnchor>("pause").side);
        Assert.Equal(200, Get<UISprite>("wheel").width);
        // Rotate swaps the sides and unmirrors the gas; a second press restores the first layout.
        Do("click rotate");
        Assert.Equal(UIAnchor.Side.BottomLeft, Get<UIAnchor>("wheelHit").side);
        Assert.Equal(0.15f, Get<UIAnchor>("wheel").relativeOffset.x);
        Assert.Equal(1f, Get<UIAnchor>("gas").transform.localScale.x);
        Do("click rotate");
        Assert.Equal(UIAnchor.Side.BottomRight, Get<UIAnchor>("wheelHit").side);
    }
}

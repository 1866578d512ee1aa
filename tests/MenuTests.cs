/*
 * Checks the main menu that Shell.Start builds from the prefs. This covers theme locks and
 * progress labels, language and shadow settings taken from the device, the rate popup's open
 * count, and panel fades. It also covers store links, quitting, and the fast start into the saved
 * level.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartOpensThemeOneAndShowsEachOpenThemesProgress()
    {
        // Three levels are marked done. Theme 1 is expected to open on its own, with its label at
        // "70/3", while theme 2 stays locked with an empty label.
        PlayerPrefs.SetInt("1_2", 1);
        PlayerPrefs.SetInt("1_3", 1);
        PlayerPrefs.SetInt("1_5", 1);
        Shell.Start();
        Assert.Equal(1, PlayerPrefs.GetInt("T1"));
        Assert.Equal("70/3", Get<UILabel>("theme1Info").text);
        Assert.Equal("", Get<UILabel>("theme2Info").text);
        Assert.True(Active("theme2Lock"));
        Assert.False(Active("theme1Lock"));
        Assert.Equal(1, PlayerPrefs.GetInt("OPNCOUNT"));
        Assert.Equal(0, PlayerPrefs.GetInt("RTS"));
        Assert.Equal("English", Localization.language);
    }

    [Fact]
    public void FirstStartTakesLanguageAndShadowsFromTheDeviceOnce()
    {
        // Screen.width is static and shared by all tests, so it is restored even if an assert
        // fails.
        int width = Screen.width;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("tr-TR");
            Screen.width = 800;
            Shell.Start();
            Assert.Equal("Turkish", Localization.language);
            Assert.Equal(1, PlayerPrefs.GetInt("RTS"));
            // A second start with another culture and RTS cleared must keep Turkish and RTS 0, so
            // the device is read only on the first start.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            PlayerPrefs.SetInt("RTS", 0);
            Shell.Start();
            Assert.Equal("Turkish", Localization.language);
            Assert.Equal(0, PlayerPrefs.GetInt("RTS"));
        }
        finally
        {
            Screen.width = width;
        }
    }

    [Fact]
    public void RatePopupShowsOnEveryEleventhOpenUntilRated()
    {
        // Ten starts show no popup. The eleventh shows it and resets OPNCOUNT to 0.
        for (int open = 1; open <= 10; open++)
        {
            Shell.Start();
            Assert.False(Active("ratePopup"));
        }
        Shell.Start();
        Assert.True(Active("ratePopup"));
        Assert.Equal(0, PlayerPrefs.GetInt("OPNCOUNT"));
        Do("click rate");
        Assert.Equal(1, PlayerPrefs.GetInt("RATE"));
        Assert.False(Active("ratePopup"));
        Assert.Equal("market://details?id=com.obsaren.parking_cardriver4", Application.openedURL);
        // Once rated, a start with OPNCOUNT at 10 must neither show the popup nor raise the count.
        PlayerPrefs.SetInt("OPNCOUNT", 10);
        Shell.Start();
        Assert.False(Active("ratePopup"));
        Assert.Equal(10, PlayerPrefs.GetInt("OPNCOUNT"));
    }

    [Fact]
    public void ThemesUnlockByLevelsDoneWithOneAnalyticsEventEach()
    {
        // With 64 levels of theme 1 done, theme 2 stays shut. Adding level 70 opens it, marks 2_1
        // done, and a further start logs no second event.
        for (int i = 1; i <= 64; i++) PlayerPrefs.SetInt("1_" + i, 1);
        Shell.Start();
        Assert.Equal(0, PlayerPrefs.GetInt("T2"));
        PlayerPrefs.SetInt("1_70", 1);
        Shell.Start();
        Assert.Equal(1, PlayerPrefs.GetInt("T2"));
        Assert.Equal(1, PlayerPrefs.GetInt("2_1"));
        Assert.False(Active("theme2Lock"));
        Assert.Equal("70/64", Get<UILabel>("theme1Info").text);
        Assert.Equal("70/1", Get<UILabel>("theme2Info").text);
        Shell.Start();
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log, "OPEN_THEME THEME_02"));
    }

    [Fact]
    public void PanelsFadeInAndCloseAfterTheirFadeOut()
    {
        // The asserts expect a fade of about 20 frames: alpha between 0.2 and 0.5 after 5 frames,
        // and 1 after 20. After close, alpha reaches 0 by 19 frames, and the panel is deactivated
        // 2 frames later.
        Shell.Start();
        Do("click infoButton", "frames 5");
        Assert.True(Active("infoPanel"));
        Assert.InRange(Get<UIWidget>("infoPanel").alpha, 0.2f, 0.5f);
        Do("frames 15");
        Assert.Equal(1f, Get<UIWidget>("infoPanel").alpha);
        Do("click closeInfo", "frames 19");
        Assert.True(Active("infoPanel"));
        Assert.Equal(0f, Get<UIWidget>("infoPanel").alpha);
        Do("frames 2");
        Assert.False(Active("infoPanel"));
        Do("click settingsButton", "frames 1", "click closeSetting", "frames 21");
        Assert.False(Active("settingPanel"));
        Do("click theme1", "frames 1", "click closeLevels", "frames 21");
        Assert.False(Active("levelSelectPanel"));
    }

    [Fact]
    public void LinksOpenTheStoreShowAVideoAndQuit()
    {
        Shell.Start();
        Do("click exButton");
        Assert.Equal("market://details?id=com.obsaren.cardriver3", Application.openedURL);
        Do("click moreGames");
        Assert.Contains("unityads: show video", Log);
        // OPNCOUNT at 10 makes the next start the eleventh open, so the popup shows. Closing it
        // must leave RATE at 0.
        PlayerPrefs.SetInt("OPNCOUNT", 10);
        Shell.Start();
        Do("click rateClose");
        Assert.False(Active("ratePopup"));
        Assert.Equal(0, PlayerPrefs.GetInt("RATE"));
        Do("click exit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void FastStartLoadsTheSavedLevel()
    {
        // Saved theme 2, level 5 is expected to load scene T2_L05 straight from the menu.
        PlayerPrefs.SetInt("ATM", 2);
        PlayerPrefs.SetInt("ALV", 5);
        Shell.Start();
        Do("click fastStart", "frames 1");
        Assert.Equal("T2_L05", Engine.loadedLevelName);
    }
}

/*
 * Runs the shell or a level against a LocalServer that answers fixed bodies on chosen paths, and
 * checks how the game reads those answers. Covered are the colon-separated ad settings, the
 * one-time install ping, interstitials that alternate between two ad networks once per refresh
 * period, an update notice chosen by version and system language, and a star-separated banner with
 * an image and a link. The tests wait one or two frames after start for the answers to take
 * effect.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServerTests : GameTest
{
    [Fact]
    public void ServerAnswerSetsTheAdFlagsAndTheInstallPingCountsOnce()
    {
        using (LocalServer server = new LocalServer().Answer("/ads", "1:0:30").Answer("/install", "ok"))
        {
            // "1:0:30" reads as the first network on, the second off and a 30 second refresh,
            // logged as True:False:30.
            Scenes.serverUrl = server.Address + "/ads";
            Scenes.installServerUrl = server.Address + "/install";
            Shell.Start();
            Do("frames 1");
            Assert.True(serverstatics.admobEnable);
            Assert.False(serverstatics.appnextEnable);
            Assert.Equal(30, serverstatics.addRefreshTime);
            Assert.Contains("Server = True:False:30", Log);
            Assert.Contains("admob: request interstitial", Log);
            Assert.DoesNotContain("appnext: load interstitial", Log);
            // A successful ping stores installok = 1 and sends the device id as macid.
            Assert.Equal(1, PlayerPrefs.GetInt("installok"));
            Assert.Contains("/install?macid=" + SystemInfo.deviceUniqueIdentifier, server.requests);
            Shell.Start();
            Do("frames 1");
            // The second start finds installok set and sends no further install request.
            Assert.Single(server.requests, r => r.StartsWith("/install"));
        }
    }

    [Fact]
    public void AdsBetweenLevelsAlternateNetworksOncePerRefreshPeriod()
    {
        // A refresh period of 1 second keeps the test short; each 1300 ms sleep passes one period.
        using (LocalServer server = new LocalServer().Answer("/ads", "1:1:1"))
        {
            Scenes.serverUrl = server.Address + "/ads";
            StartLevel();
            Thread.Sleep(1300);
            Do("click pause", "click pauseRestart", "frames 3", "click pause", "click pauseRestart", "frames 3");
            // Two restarts within one period show only one interstitial.
            Assert.Single(Regex.Matches(Log, "show interstitial"));
            Thread.Sleep(1300);
            Do("click pause", "click pauseRestart", "frames 3");
            // The next period's restart shows an ad from the other network, and each network has
            // fetched an ad twice.
            Assert.Single(Regex.Matches(Log, "admob: show interstitial"));
            Assert.Single(Regex.Matches(Log, "appnext: show interstitial"));
            Assert.Equal(2, Regex.Matches(Log, "admob: request interstitial").Count);
            Assert.Equal(2, Regex.Matches(Log, "appnext: load interstitial").Count);
        }
    }

    [Fact]
    public void UpdateCheckShowsANewerVersionInTheSystemLanguage()
    {
        // Fields are version, English text and Turkish text; version 5 counts as newer than the
        // running build.
        using (new LocalServer().Answer("/cd4/cd4_upd.txt", "5:New version:Yeni surum"))
        {
            Shell.Start();
            Do("frames 1");
            Assert.Equal("New version", Get<UILabel>("message").text);
            Do("click updateClose");
            Assert.False(Active("messageBox"));
            // A Turkish culture makes the third field the message.
            CultureInfo.CurrentCulture = new CultureInfo("tr-TR");
            Shell.Start();
            Do("frames 1");
            Assert.Equal("Yeni surum", Get<UILabel>("message").text);
            Do("click updateGo");
            Assert.False(Active("messageBox"));
            // updateGo closes the box and opens the store page.
            Assert.Equal("market://details?id=com.example.parking_cardriver4", Application.openedURL);
        }
    }

    [Fact]
    public void UpdateCheckShowsNothingForTheSameVersionOrAFailedFetch()
    {
        using (LocalServer server = new LocalServer().Answer("/cd4/cd4_upd.txt", "1:Same:Ayni"))
        {
            Shell.Start();
            // Version 1 is treated as the running one, so no message appears.
            Do("frames 1");
            Assert.False(Active("messageBox"));
            // Answering with an empty body and disposing the server covers a failed fetch, which
            // also leaves the box hidden.
            server.Answer("/cd4/cd4_upd.txt", "").Dispose();
            Shell.Start();
            Do("frames 1");
            Assert.False(Active("messageBox"));
        }
    }

    [Fact]
    public void BannerShowsItsImageAndAClickOpensTheLink()
    {
        byte[] png = new byte[24];
        new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 1, 64, 0, 0, 0, 50 }.CopyTo(png, 0);
        // The banner text holds an on flag, a name used in the analytics event, the image address
        // and the click link, separated by stars.
        using (new LocalServer().Answer("/cd4/cd4_banner.txt", "1*promo*http://images.example/b.png*http://link.example/promo").Answer("/b.png", png))
        {
            Shell.Start();
            Do("frames 2");
            Assert.True(Active("bannerPanel"));
            // The widget is laid out 320 wide, while the fetched texture is 50 high.
            Assert.Equal(320, Get<UITexture>("bannerImage").width);
            Assert.Equal(50, Get<UITexture>("bannerImage").mainTexture.height);
            Do("click banner");
            Assert.Contains("analytics: EVENT In Banner promo Click", Log);
            Assert.Equal("http://link.example/promo", Application.openedURL);
        }
    }

    [Fact]
    public void BannerTurnedOffOrUnreachableHidesAndIgnoresClicks()
    {
        // "0" turns the banner off, so the panel stays hidden.
        using (LocalServer server = new LocalServer().Answer("/cd4/cd4_banner.txt", "0"))
        {
            Shell.Start();
            Do("frames 2", "click banner");
            Assert.False(Active("bannerPanel"));
            // With no answer at all, a banner click opens nothing and logs no banner event.
            server.Answer("/cd4/cd4_banner.txt", "").Dispose();
            Shell.Start();
            Do("frames 2", "click banner");
            Assert.Null(Application.openedURL);
            Assert.DoesNotContain("In Banner", Log);
        }
    }
}

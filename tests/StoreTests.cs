/*
 * Checks theme buying through the Prime31 Google billing manager: free themes open level select,
 * locked ones send a purchase request, and purchase or inventory events unlock a theme by writing
 * its T pref. The tests raise the billing events directly on GoogleIABManager.
 */
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    [Fact]
    public void OpenThemeOpensLevelSelectAndLockedThemeStaysLockedUnpaid()
    {
        Shell.Start();
        Do("click theme1", "frames 1");
        // An open theme saves its number to ATM and shows level select.
        Assert.Equal(1, PlayerPrefs.GetInt("ATM"));
        Assert.True(Active("levelSelectPanel"));
        Do("click theme3", "frames 1");
        Assert.Contains("billing: purchase theme_3", Log);
        Assert.Contains("Purchase : theme_3 not paid", Log);
        // An unpaid purchase leaves T3 at 0, ATM on theme 1 and the lock shown.
        Assert.Equal(0, PlayerPrefs.GetInt("T3"));
        Assert.Equal(1, PlayerPrefs.GetInt("ATM"));
        Assert.True(Active("theme3Lock"));
    }

    [Fact]
    public void BillingStartQueriesTheThemesAndOwnedOnesUnlock()
    {
        Shell.Start();
        Assert.Contains("Bling Ok", Log);
        Assert.Contains("### SKUS OK 0 6", Log);
        // An owned theme_5 in the inventory sets T5 and 5_1 and hides that theme's lock.
        GoogleIABManager.queryInventorySucceeded(new List<GooglePurchase> { new GooglePurchase { productId = "theme_5" } }, new List<GoogleSkuInfo>());
        Assert.Equal(1, PlayerPrefs.GetInt("T5"));
        Assert.Equal(1, PlayerPrefs.GetInt("5_1"));
        Assert.False(Active("theme5Lock"));
        GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = "theme_7" });
        Assert.Equal(1, PlayerPrefs.GetInt("T7"));
        Assert.False(Active("theme7Lock"));
        Do("click theme7", "frames 1");
        Assert.Equal(7, PlayerPrefs.GetInt("ATM"));
    }

    [Fact]
    public void BillingFailuresAreLoggedAndTheMenuLeavesItsEvents()
    {
        Shell.Start();
        GoogleIABManager.billingNotSupported("no store");
        GoogleIABManager.queryInventoryFailed("offline");
        Assert.Contains("Bling Not Supported", Log);
        Assert.Contains("Query Inventory Failed", Log);
        // Once a level is entered the menu is left, and a later purchase event unlocks nothing.
        Do("click theme1", "frames 1", "click 1", "frames 2");
        GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = "theme_2" });
        Assert.Equal(0, PlayerPrefs.GetInt("T2"));
    }
}

using System.IO;
using System.Text.RegularExpressions;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>Loads the menu with these ad ids and returns its HeperManager.</summary>
    static HeperManager Menu(string adMobId, string unityGameId, string chartboostAppId)
    {
        // Starts over so that the menu is built with these ids, not with the scenes the
        // constructor registered.
        Engine.Reset();
        Scenes.Register(adMobId, unityGameId, chartboostAppId);
        LoadMenu();
        return HeperManager.Instance;
    }

    /// <summary>Asks for one full-screen ad; returns how many networks were tried.</summary>
    static int Request(HeperManager ads)
    {
        // The count comes from the console, where every network tried writes onShowFull-is once.
        // The old writer comes back in finally even when the request throws.
        TextWriter console = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        try { ads.showAdsFull(); }
        finally { System.Console.SetOut(console); }
        return Regex.Matches(log.ToString(), "onShowFull-is").Count;
    }

    [Fact]
    public void RequestsTakeTheNetworksInTurn()
    {
        HeperManager ads = Menu("admob-unit", "unity-game", "cb-app");
        // The turn goes Unity Ads, Chartboost, AdMob, then Unity Ads again.
        Assert.Equal(1, Request(ads));
        Assert.Equal(1, Advertisement.shown);
        Assert.Equal(1, Request(ads));
        Assert.Equal(1, Chartboost.shown);
        Assert.Equal(1, Request(ads));
        Assert.Equal(1, InterstitialAd.shown);
        Assert.Equal(1, Request(ads));
        Assert.Equal(2, Advertisement.shown);
    }

    [Fact]
    public void RequestFallsBackToTheNextReadyNetwork()
    {
        HeperManager ads = Menu("admob-unit", "", "");
        // Only AdMob has an id, so the third try is the first that shows.
        Assert.Equal(3, Request(ads));
        Assert.Equal(1, InterstitialAd.shown);
        Assert.Equal(0, Advertisement.shown + Chartboost.shown);
        // A closed AdMob ad is replaced, so the next request finds one again.
        Assert.Equal(3, Request(ads));
        Assert.Equal(2, InterstitialAd.shown);
    }

    [Fact]
    public void RequestStopsAfterOneTryPerEntry()
    {
        HeperManager ads = Menu("", "", "");
        // With no network ready, each of the three entries is tried once and nothing shows.
        Assert.Equal(3, Request(ads));
        Assert.Equal(0, Advertisement.shown + Chartboost.shown + InterstitialAd.shown);
    }

    [Fact]
    public void BadEntryLeavesTheEntriesBeforeIt()
    {
        HeperManager ads = Menu("admob-unit", "unity-game", "cb-app");
        // Parsing stops at x and keeps only the entry 3, so each later request makes a single try,
        // at Chartboost.
        Assert.Throws<System.FormatException>(() => ads.initListShow("3,x,0"));
        Assert.Equal(1, Request(ads));
        Assert.Equal(1, Chartboost.shown);
        Assert.Equal(1, Request(ads));
        Assert.Equal(0, Advertisement.shown + InterstitialAd.shown);
    }
}

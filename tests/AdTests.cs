/*
 * Checks that AdSdkManager sends ad requests through the SDK component that a channel string
 * selects, with each request showing up as a recorded Android call; further tests cover the GLink
 * setup call, zero-chance interstitials, the banner component and a failure panel timed in real
 * time.
 */
using System;
using System.Linq;
using AdSDK;
using AdSDK.ad360;
using AdSDK.ad4399;
using AdSDK.oppo;
using AdSDK.uc;
using AdSDK.vivo;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    /// <summary>
    /// Method of the most recent recorded Android call; Last throws if nothing has been recorded
    /// yet.
    /// </summary>
    private static string LastAndroidMethod { get { return Host.AndroidCalls.Last().method; } }

    [Theory]
    [InlineData("uc", typeof(AdUc))]
    [InlineData("4399", typeof(Ad4399))]
    [InlineData("360", typeof(Ad360))]
    [InlineData("oppo", typeof(AdOppo))]
    [InlineData("vivo", typeof(AdVivo))]
    [InlineData("glink", typeof(GLinkSDK))]
    public void ChangeAdChannelPutsThatSdkInPlaceAndItsCallsReachAndroid(string channel, Type sdk)
    {
        Boot();
        AdSdkManager ads = AdSdkManager.Instance;
        ads.ChangeAdChannel(channel + ",com.example.AdActivity");

        Assert.NotNull(ads.GetComponent(sdk));
        // GLinkSDK is present exactly when the channel is glink, so switching to any other channel
        // must leave none in place.
        Assert.Equal(channel == "glink", ads.GetComponent<GLinkSDK>() != null);
        string expectedClass = channel == "uc" ? "com.unity3d.player.UnityPlayer.currentActivity" : "com.example.AdActivity";

        ads.OpenBannerAdvertising();
        Assert.Equal("OpenBannerAd", LastAndroidMethod);
        Assert.Equal(expectedClass, Host.AndroidCalls.Last().className);
        ads.CloseBannerAdvertising();
        Assert.Equal("CloseBannerAd", LastAndroidMethod);
        ads.OpenInterstitialAdvertising(1f);
        Assert.Equal("OpenInterstitialAd", LastAndroidMethod);

        bool rewarded = false;
        ads.OpenVideoAdvertising(() => rewarded = true);
        Assert.Equal("OpenVideoAd", LastAndroidMethod);
        Assert.False(rewarded);
        // Nothing answers on the Android side, so the test invokes OnVideoReward by reflection
        // with an empty argument; only then does the action given to OpenVideoAdvertising run.
        sdk.GetMethod("OnVideoReward").Invoke(ads.GetComponent(sdk), new object[] { "" });
        Assert.True(rewarded);
    }

    [Fact]
    public void GLinkSdkTellsAndroidWhereToSendItsCallbacks()
    {
        Boot();
        AndroidCall init = Host.AndroidCalls.Single(c => c.method == "Init");
        Assert.Equal("com.glink.tounity.GLinkToUnity", init.className);
        Assert.Equal("{\"GameObjectName\":\"AdSdkManager\",\"ReceivingFunc\":\"ReceivingFunc\"}", init.args[0]);
    }

    [Fact]
    public void AnInterstitialWithChanceZeroDoesNotOpen()
    {
        Boot();
        int before = Host.AndroidCalls.Count;
        AdSdkManager.Instance.OpenInterstitialAdvertising(0f);
        Assert.Equal(before, Host.AndroidCalls.Count);
    }

    [Fact]
    public void BannerShowsWhileItsComponentIsEnabled()
    {
        Boot();
        GameObject banner = Scenes.Make("Banner");
        banner.AddComponent<BannerAdvertising>();
        Assert.Equal("OpenBannerAd", LastAndroidMethod);
        banner.SetActive(false);
        Assert.Equal("CloseBannerAd", LastAndroidMethod);
    }

    [Fact]
    public void LoadAdFailedHidesAfterHalfASecondOfRealTime()
    {
        Boot();
        // With timeScale at 0, scaled time stands still, so the panel can hide only by counting
        // real time: after 0.4 s it is still shown, and after 0.6 s it is hidden.
        Time.timeScale = 0;
        GameObject message = Scenes.Make("LoadAdFailedPanel");
        message.AddComponent<LoadAdFailed>();
        Host.Run(0.4f);
        Assert.True(message.activeSelf);
        Host.Run(0.2f);
        Assert.False(message.activeSelf);
    }
}

/*
 * Drives a level with the host's clock and clicks to check when the banner ad appears, how its
 * popup opens and closes, and how an unpaid or paid remove-ads purchase sets
 * AdMobBanerShow.IsBannerOn.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    const string RemoveAds = "ua.com.elsanor.cb.remove_ad";

    /// <summary>
    /// Single throws if there is no live banner or more than one, so every use also checks that
    /// exactly one exists.
    /// </summary>
    static BannerView Banner { get { return BannerView.Live.Single(); } }

    public override void Dispose()
    {
        // The paid flag is static, so it goes back to unpaid before the host reset for the next
        // test.
        GoogleIAB.PayForTest(false);
        base.Dispose();
    }

    void StartLevel()
    {
        Scenes.Start("Level_1", "ua");
        Host.Frame();
    }

    [Fact]
    public void ABannerIsShownEvery30SecondsUnlessBannersAreOff()
    {
        StartLevel();
        // Not loaded at 29 s but shown at 31 s, which places the 30 s mark between the two runs.
        Host.Run(29f);
        Assert.False(Banner.IsLoaded);
        Host.Run(2f);
        Assert.True(Banner.IsShown);

        AdMobBanerShow.IsBannerOn = 1;
        Click("Menu/menu_obj/b_Restart");
        Host.Run(31f);
        Assert.False(Banner.IsShown);
    }

    [Fact]
    public void TheBannersCloseButtonOpensThePopupAndItsCloseButtonShutsIt()
    {
        StartLevel();
        Host.Run(31f);
        Host.ClickGUI(10, 10);
        Host.Frame();
        Assert.False(Banner.IsShown);
        Assert.Equal(new Vector3(0, 0, -1).ToString(), GameObject.Find("MobPanel").transform.position.ToString());
        Click("MobPanel/b_Close");
        Assert.Equal(new Vector3(10000, 0, 0), GameObject.Find("MobPanel").transform.localPosition);
    }

    [Fact]
    public void AnUnpaidPurchaseKeepsTheBanners()
    {
        StartLevel();
        Click("MobPanel/b_Buy");
        Assert.Contains("NO PAYMENT WORK !!", Log);
        Assert.Equal(new Vector3(10000, 0, 0), GameObject.Find("MobPanel").transform.localPosition);
        Assert.Equal(0, AdMobBanerShow.IsBannerOn);
        Host.Run(31f);
        Assert.True(Banner.IsShown);
    }

    [Fact]
    public void APaidPurchaseTurnsTheBannersOffAndIsConsumed()
    {
        GoogleIAB.PayForTest(true);
        StartLevel();
        Click("MobPanel/b_Buy");
        Assert.Equal(1, AdMobBanerShow.IsBannerOn);
        Assert.Equal(RemoveAds, GoogleIAB.Consumed.Last());
        Host.Run(31f);
        Assert.False(Banner.IsShown);
    }
}

// Stand-in for the outside ad package (AdsManager, AdsTypeAndDefaultSetting and the native ad
// scripts): no network and no ads; each call prints one line naming the call and what it is given.
// It never reads or writes PlayerPrefs.
using System;
using System.Runtime.CompilerServices;

public class AdsManager
{
    public static AdsManager Instance = new AdsManager();
    public static string AdmobBannerIdTop;
    public static string AdmobBannerIdBottom;
    public static string AdmobBannerIdLeft;
    public static string AdmobBannerIdRight;
    public static string AdmobInterstitialId;
    public static string AdmobNativeExpressIdAtBottomLeft;
    public static string AdmobNativeExpressIdAtBottomRight;
    public static string AdmobrewardBasedVideoId;
    public static string FacebookInterstitialId;
    public static string FacebookBannerId;

    internal static void Say(string given = "", [CallerMemberName] string call = "") =>
        Console.WriteLine($"AdsManager.{call}({given})");

    public void LoadAdmobInterstitial() => Say(AdmobInterstitialId);
    public void LoadAdmobRewardBasedVideo() => Say(AdmobrewardBasedVideoId);
    public void LoadFacebookInterstitial() => Say(FacebookInterstitialId);
    public void LoadVungleDefault() => Say();
    public void InitUnityadd(string id) => Say(id);
    public void InitHeyzapAds(string id) => Say(id);
    public void ShowAdmobSmallBannerTopLeft() => Say(AdmobBannerIdLeft);
    public void ShowAdmobSmallBannerTopRight() => Say(AdmobBannerIdRight);
    public void HideAdmobSmallBannerAtTopLeft() => Say();
    public void HideAdmobSmallBannerAtTopRight() => Say();
    public void ShowGameLoadingAds() => Say();
    public void ShowLevelFailedAds() => Say();
    public void ShowUnityVungleFB_IntersitialAds() => Say();
    public void ShowLevelPauseCompleteQuitAds(string type) => Say(type);
}

/// <summary>Which ad each game moment shows.</summary>
public static class AdsTypeAndDefaultSetting
{
    public static string levelcomplete = "levelcomplete";
    public static string Pause = "Pause";

    public static void ClassDefaultSetting() => Console.WriteLine("AdsTypeAndDefaultSetting.ClassDefaultSetting()");
}

public class NativeAdTest_Left
{
    public static string FacebookNativeIdLeft;
}

public class NativeAdTest_Right
{
    public static string FacebookNativeIdRight;
}

/*
 * Acts as a splash step that sets up ads and then moves on. On start, unless the Removeads
 * preference is set, it copies the inspector-set ad IDs, trimmed, into static fields on AdsManager
 * and the native ad classes, then starts the ad loads and shows. In every case it then loads the
 * next scene by build index after a delay. The IDs are assigned before the load and show calls
 * that follow them in the same branch.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AdInitialization : MonoBehaviour
{
    [SerializeField]
    private string AdmobBannerIdTop;
    [SerializeField]
    private string AdmobBannerIdBottom;
    [SerializeField]
    private string AdmobBannerIdLeft;
    [SerializeField]
    private string AdmobBannerIdRight;
    [SerializeField]
    private string AdmobInterstitialId;
    [SerializeField]
    private string AdmobNativeExpressIdAtBottomLeft;
    [SerializeField]
    private string AdmobNativeExpressIdAtBottomRight;
    [SerializeField]
    private string AdmobrewardBasedVideoId;
    [SerializeField]
    private string UnityId;
    [SerializeField]
    private string HeyzapId;
    [SerializeField]
    private string FacebookBannerId;
    [SerializeField]
    private string FacebookInterstitialId;
    [SerializeField]
    private string FacebookNativeIdLeft;
    [SerializeField]
    private string FacebookNativeIdRight;

    [SerializeField]
    float loadingtime = 6;

    /// <summary>
    /// Invoke delays run on scaled time, so resetting timeScale to 1 keeps the scheduled scene
    /// change from stalling if an earlier scene left the game paused.
    /// </summary>
    private void Awake()
    {
        Time.timeScale = 1;
        
    }

    void Start()
    {
        // A missing key reads as 0, so ads are set up by default; any other stored value skips all
        // ad setup.
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            AdsManager.AdmobBannerIdTop = AdmobBannerIdTop.Trim();
            AdsManager.AdmobBannerIdLeft = AdmobBannerIdLeft.Trim();
            AdsManager.AdmobBannerIdRight = AdmobBannerIdRight.Trim();
            AdsManager.AdmobBannerIdBottom = AdmobBannerIdBottom.Trim();
            AdsManager.AdmobInterstitialId = AdmobInterstitialId.Trim();
            AdsManager.AdmobNativeExpressIdAtBottomLeft = AdmobNativeExpressIdAtBottomLeft.Trim();
            AdsManager.AdmobNativeExpressIdAtBottomRight = AdmobNativeExpressIdAtBottomRight.Trim();
            AdsManager.AdmobrewardBasedVideoId = AdmobrewardBasedVideoId.Trim();
            AdsManager.FacebookInterstitialId = FacebookInterstitialId.Trim();
            AdsManager.FacebookBannerId = FacebookBannerId.Trim();
            NativeAdTest_Left.FacebookNativeIdLeft = FacebookNativeIdLeft.Trim();
            NativeAdTest_Right.FacebookNativeIdRight = FacebookNativeIdRight.Trim();
            AdsManager.Instance.LoadAdmobInterstitial();
            AdsManager.Instance.LoadAdmobRewardBasedVideo();
            AdsManager.Instance.ShowAdmobSmallBannerTopLeft();
            AdsManager.Instance.ShowAdmobSmallBannerTopRight();
            AdsManager.Instance.InitUnityadd(UnityId.Trim());
            AdsManager.Instance.InitHeyzapAds(HeyzapId.Trim());
            AdsManager.Instance.LoadVungleDefault();
            AdsManager.Instance.LoadFacebookInterstitial();
            // Loading ads are shown two seconds before the scene change: with the default 6, this
            // fires at 4 seconds and the scene loads at 6.
            Invoke("ShowGameLoading", loadingtime-2);
        }
        else
        {
            // With ads removed, the scene change comes after 2 seconds instead.
            loadingtime = 2;
        }

        Invoke("ShowNextLevel", loadingtime);
        // Runs right after scheduling, before either delayed call fires.
        AdsTypeAndDefaultSetting.ClassDefaultSetting();
    }

    void ShowBanner()
    {
        
    }
    void ShowNextLevel()
    {
       
        // Needs a scene after this one in the build settings, since the successor is chosen only
        // by index.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
  
    void ShowGameLoading()
    {
        AdsManager.Instance.ShowGameLoadingAds();
    }
}

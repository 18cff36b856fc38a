/*
 * Runs several ad networks from one persistent component and falls back from one network to
 * another when an ad is not ready or fails to load. The player's consent answer ("GDPRPolicy") and
 * the ad-removal flag ("remove_ads") are kept in PlayerPrefs, and most load and show methods do
 * nothing when remove_ads is 1. Awake seeds the consent key. Start, or SetGDPRActivation once the
 * player answers, then calls InitAllAds. Fallbacks run from Audience Network to AdMob, from AdMob
 * and Unity Ads to AppLovin, and from Chartboost to AdMob. ApplovinCustomEvents reloads AppLovin
 * ads after they are hidden.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using ChartboostSDK;
using AudienceNetwork;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Set by the last AdsManager to run Awake, so other scripts can reach the surviving component
    /// without holding a reference.
    /// </summary>
    public static AdsManager instance = null;
    [Header("******Rate_Us & MoreApps******")]
    public string rateUsLink;
    public string moreAppsLink;
    /// <summary>
    /// Static, so the AdMob banner outlives the component that made it. RequestBanner creates it
    /// once and reuses it after that.
    /// </summary>
    static BannerView bannerView;
    /// <summary>
    /// RequestInterstitial destroys this and replaces it on every call, so only the newest AdMob
    /// request is kept.
    /// </summary>
    static GoogleMobileAds.Api.InterstitialAd interstitial;
    bool isHandleEvents;
    bool isHandleChartboostEvent;
    /// <summary>
    /// When set, InitAllAds loads the AppLovin rewarded video even if remove_ads is 1.
    /// </summary>
    [Header("******Check if rewarded Video is Required******")]
    public bool RewardedVideoActive;
    /// <summary>
    /// When set, RequestBanner and RequestInterstitial use fixed unit IDs written in the code
    /// instead of BannerAndroidId and InterstitialAndroidId.
    /// </summary>
    [Header("******Enable for test ads******")]
    public bool TestAdsEnable;
    /// <summary>
    /// Hidden by Start once consent has been answered, and by SetGDPRActivation after an answer.
    /// While GDPRPolicy is -1 this code leaves it as the scene set it.
    /// </summary>
    public GameObject GDPRDialoge;
    /// <summary>
    /// PrivacyPolicy checks these flags in the order they are declared. The first true flag picks
    /// the URL, and if none is set no page opens.
    /// </summary>
    public bool is3BeesGame;

    public bool is3CoderGame;

    public bool isTALDATEC;

    private string bees_PrivacyPolicyURL = "https://privacy.example/policy-a";

    private string coder_PrivacyPolicyURL = "https://privacy.example/policy-b";

    private string TALDATEC_PrivacyPolicyURL = "https://privacy.example/policy-c";

    /// <summary>
    /// Read by RequestBanner, RequestInterstitial, InitUnityAd, LoadBanner_FB and
    /// LoadInterstitial_FB.
    /// </summary>
    [Header("******Android Ad ids******")]
    public string BannerAndroidId = string.Empty;
    public string InterstitialAndroidId = string.Empty;
    public string UnityAd_AndroidId = string.Empty;
    public string FB_Banner_AndroidID = string.Empty;
    public string FB_Interstitial_AndroidID = string.Empty;
    [Header("Add Applovin android key in manifest file ")]
    public string applovinAndroidKey = "YOUR_APPLOVIN_SDK_KEY";


    [Header("******IOS Ad ids******")]
    public string BannerIOSId = string.Empty;
    public string InterstitialIOSId = string.Empty;
    public string UnityAd_IOSId = string.Empty;
    public string FB_Banner_IOSID = string.Empty;
    public string FB_Interstitial_IOSID = string.Empty;
    public string applovinIOSKey = "YOUR_APPLOVIN_SDK_KEY";

    /// <summary>
    /// Position passed to Show when the Audience Network banner finishes loading.
    /// </summary>
    public AudienceNetwork.AdPosition FB_BannerAdViewPosition = AudienceNetwork.AdPosition.TOP;
    /// <summary>
    /// Destroys the GameObject of any earlier instance, so the newest AdsManager is the one kept
    /// across scene loads. GDPRPolicy is seeded with -1 (unanswered) only when the key is missing,
    /// so an earlier answer of 0 or 1 is kept.
    /// </summary>
    void Awake()
    {
        if (instance != null)
            Destroy(instance.gameObject);
        instance = this;

        DontDestroyOnLoad(gameObject);
        if (!PlayerPrefs.HasKey("GDPRPolicy"))
            PlayerPrefs.SetInt("GDPRPolicy", -1);
    }

    /// <summary>
    /// Stores the answer as 1 (agree) or 0 (decline) and passes it to Chartboost, AppLovin and
    /// Unity Ads before InitAllAds loads anything. Each call runs InitAllAds again.
    /// </summary>
    public void SetGDPRActivation(bool isAgree)
    {
        if (isAgree)
        {
            PlayerPrefs.SetInt("GDPRPolicy", 1);

            // The sense is reversed here: agreeing passes false, which lifts the restriction on
            // data collection.
            Chartboost.restrictDataCollection(false);
            AppLovin.SetHasUserConsent("true");
            MetaData gdprMetaData = new MetaData("gdpr");
            gdprMetaData.Set("consent", "true"); //consent can also be "false"
            Advertisement.SetMetaData(gdprMetaData);
        }
        else
        {
            PlayerPrefs.SetInt("GDPRPolicy", 0);
            Chartboost.restrictDataCollection(true);
            AppLovin.SetHasUserConsent("false");

            MetaData gdprMetaData = new MetaData("gdpr");
            gdprMetaData.Set("consent", "false"); //consent can also be "true"
            Advertisement.SetMetaData(gdprMetaData);

        }

        GDPRDialoge.SetActive(false);

        InitAllAds();
    }
    /// <summary>
    /// Ads start here only for an answered consent (0 or 1). With -1 nothing loads until
    /// SetGDPRActivation runs.
    /// </summary>
    void Start()
    {
        if (PlayerPrefs.GetInt("GDPRPolicy") == 0 || PlayerPrefs.GetInt("GDPRPolicy") == 1)
        {
            GDPRDialoge.SetActive(false);

            InitAllAds();
        }

    }
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so ads load until remove_ads is set to 1.
    /// The rewarded-video load is outside that check, so rewarded ads stay available after ads are
    /// removed.
    /// </summary>
    public void InitAllAds()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {


            LoadBanner_FB();

            RequestInterstitial();
            // Chartboost is only told to cache here. Its event handlers are attached on the first
            // ShowChartBoost.
            Chartboost.setAutoCacheAds(true);
            InitApplovin();
            InitUnityAd();
            LoadInterstitial_FB();
        }

        if (RewardedVideoActive)
        {
            InitApplovinRewardedVideo();
        }
    }

    #region FB_ADS
    static AdView adView_FBbanner;

    /// <summary>
    /// Disposes any earlier Audience Network banner before making a new one, so repeated calls keep
    /// a single view. The banner is shown from its load callback. A load error hands off to the
    /// AdMob banner through RequestBanner.
    /// </summary>
    public void LoadBanner_FB()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            // Create a banner's ad view with a unique placement ID (generate your own on the Facebook app settings).
            // Use different ID for each ad placement in your app.
            if (adView_FBbanner)
            {
                adView_FBbanner.Dispose();
            }

            Debug.Log("Loading Banner...");
            adView_FBbanner = new AdView(FB_Banner_AndroidID, AudienceNetwork.AdSize.BANNER_HEIGHT_50);

            // Register for ad events.
            adView_FBbanner.Register(this.gameObject);

            // Set delegates to get notified on changes or when the user interacts with the ad.
            adView_FBbanner.AdViewDidLoad = (delegate ()
            {
                Debug.Log("Banner loaded.");

                adView_FBbanner.Show(FB_BannerAdViewPosition);
            });

            adView_FBbanner.AdViewDidFailWithError = (delegate (string error)
            {
                Debug.Log("Banner failed to load with error: " + error);
                RequestBanner();
            });

            adView_FBbanner.AdViewWillLogImpression = (delegate ()
            {
                Debug.Log("Banner logged impression.");
            });

            adView_FBbanner.AdViewDidClick = (delegate ()
            {
                Debug.Log("Banner clicked.");
            });

            // Initiate a request to load an ad.
            adView_FBbanner.LoadAd();

        }
    }

    static AudienceNetwork.InterstitialAd interstitialAd_FB;

    /// <summary>
    /// isLoaded is set by the load callback and cleared when ShowInterstitial_FB shows the ad.
    /// didClose records whether the ad closed before its activity was destroyed.
    /// </summary>
    bool isLoaded;

    bool didClose;

    /// <summary>
    /// Each call disposes the previous interstitial and builds a new one with fresh callbacks.
    /// Closing an ad disposes it and calls this method again, unless remove_ads is 1. A load
    /// failure only logs, so isLoaded stays false until a later load succeeds.
    /// </summary>
    public void LoadInterstitial_FB()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {

            Debug.Log("Loading interstitial ad...");

            if (interstitialAd_FB != null)
            {
                interstitialAd_FB.Dispose();
            }

            // Create the interstitial unit with a placement ID (generate your own on the Facebook app settings).
            // Use different ID for each ad placement in your app.
            interstitialAd_FB = new AudienceNetwork.InterstitialAd(FB_Interstitial_AndroidID);

            // Register for ad events.
            interstitialAd_FB.Register(this.gameObject);

            // Set delegates to get notified on changes or when the user interacts with the ad.
            interstitialAd_FB.InterstitialAdDidLoad = (delegate ()
            {
                Debug.Log("Interstitial ad loaded.");
                isLoaded = true;

                didClose = false;

            });

            interstitialAd_FB.InterstitialAdDidFailWithError = (delegate (string error)
            {
                Debug.Log("Interstitial ad failed to load with error: " + error);

            });

            interstitialAd_FB.InterstitialAdWillLogImpression = (delegate ()
            {
                Debug.Log("Interstitial ad logged impression.");
            });

            interstitialAd_FB.InterstitialAdDidClick = (delegate ()
            {
                Debug.Log("Interstitial ad clicked.");
            });

            interstitialAd_FB.interstitialAdDidClose = (delegate ()
            {
                Debug.Log("Interstitial ad did close.");
                didClose = true;

                if (interstitialAd_FB != null)
                {
                    interstitialAd_FB.Dispose();
                }
                LoadInterstitial_FB();
            });

            interstitialAd_FB.interstitialAdActivityDestroyed = (delegate ()
            {
                // If the activity is destroyed without a close event, the reload done in the close
                // callback does not run.
                if (!didClose)
                {
                    Debug.Log("Interstitial activity destroyed without being closed first.");
                    Debug.Log("Game should resume.");
                }
            });

            // Initiate the request to load the ad.
            interstitialAd_FB.LoadAd();
        }
    }

    /// <summary>
    /// Shows the Audience Network interstitial if one has loaded. Otherwise it calls
    /// ShowInterstitial, which can fall back further to AppLovin, and starts a new Audience Network
    /// load for next time.
    /// </summary>
    public void ShowInterstitial_FB()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {

            if (isLoaded)
            {
                interstitialAd_FB.Show();
                // Cleared at once so a second call before the next load does not try the same ad
                // again. The close callback requests the replacement.
                isLoaded = false;
            }
            else
            {
                ShowInterstitial();
                LoadInterstitial_FB();
            }
        }
    }

    /// <summary>
    /// Tears down the AdMob banner and interstitial and the Audience Network banner whatever
    /// remove_ads holds. The Audience Network interstitial is left as it is.
    /// </summary>
    public void DestroyAllAds()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
            bannerView.Destroy();
        }
        if (interstitial != null) { interstitial.Destroy(); }

        if (adView_FBbanner)
        {
            adView_FBbanner.Dispose();
        }
    }
    #endregion
    #region Unity Ad

    void InitUnityAd()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            Advertisement.Initialize(UnityAd_AndroidId);
        }
    }

    /// <summary>
    /// If a Unity Ads video is ready, it is shown and Initialize is called again. If not,
    /// Initialize is called and an AppLovin interstitial is shown instead.
    /// </summary>
    public void ShowUnityAd()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                InitUnityAd();
            }
            else
            {
                InitUnityAd();
                ShowAppLovin();
            }
        }
    }
    #endregion

    #region Applovin 
    /// <summary>
    /// Registers ApplovinCustomEvents by name as the receiver of AppLovin events, and preloads the
    /// interstitial that ShowAppLovin later displays.
    /// </summary>
    void InitApplovin()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            AppLovin.InitializeSdk();
            AppLovin.SetUnityAdListener("ApplovinCustomEvents");
            AppLovin.PreloadInterstitial();
        }
    }
    /// <summary>
    /// Same setup without the remove_ads check, but it loads a rewarded ad. Called again whenever a
    /// rewarded ad is wanted and none is ready.
    /// </summary>
    void InitApplovinRewardedVideo()
    {
        AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener("ApplovinCustomEvents");
        AppLovin.LoadRewardedInterstitial();
    }
    /// <summary>
    /// Returns true only when an AppLovin rewarded ad is ready. A false result also starts a new
    /// load, so a caller can keep asking until it turns true.
    /// </summary>
    public bool CheckRewardedVideoIsAvailable()
    {
        if (AppLovin.IsIncentInterstitialReady())
        {
            return true;
        }
        else
        {
            InitApplovinRewardedVideo();

            return false;
        }

    }
    /// <summary>
    /// Requests the next rewarded ad right after showing this one, on top of the reload
    /// ApplovinCustomEvents makes when the ad is hidden.
    /// </summary>
    void ShowApplovinRewardedVideo()
    {
        AppLovin.ShowRewardedInterstitial();
        AppLovin.LoadRewardedInterstitial();
    }
    /// <summary>
    /// When no rewarded ad is ready nothing is shown. The call only starts a load, and the caller
    /// gets no result to tell it so.
    /// </summary>
    public void ShowRewardedVideo()
    {
        if (AppLovin.IsIncentInterstitialReady())
        {
            ShowApplovinRewardedVideo();
        }
        else
        {
            InitApplovinRewardedVideo();
        }
    }
    /// <summary>
    /// Shows whatever AppLovin interstitial is preloaded. It is the last step of the AdMob and
    /// Unity Ads fallbacks.
    /// </summary>
    public void ShowAppLovin()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            AppLovin.ShowInterstitial();
        }
    }

    #endregion

    #region Chartboost Ad
    void SetChartboostEvents()
    {
        Chartboost.didInitialize += didInitialize;
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial += didDismissInterstitial;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.didClickInterstitial += didClickInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;
    }

    /// <summary>
    /// The handlers are attached only once, guarded by isHandleChartboostEvent, so repeated calls
    /// add no duplicate subscriptions. It then shows an interstitial at the default location.
    /// </summary>
    public void ShowChartBoost()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            if (!isHandleChartboostEvent)
            {
                SetChartboostEvents();
                isHandleChartboostEvent = true;
            }
            Chartboost.showInterstitial(CBLocation.Default);
        }
    }
    void didInitialize(bool status)
    {
        Debug.Log(string.Format("didInitialize: {0}", status));
    }
    /// <summary>
    /// A Chartboost load failure falls back to the AdMob interstitial, and from there to AppLovin.
    /// </summary>
    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
        ShowInterstitial();
    }
    void didDismissInterstitial(CBLocation location)
    {
        Debug.Log("didDismissInterstitial: " + location);
    }

    void didCloseInterstitial(CBLocation location)
    {
        Debug.Log("didCloseInterstitial: " + location);
    }

    void didClickInterstitial(CBLocation location)
    {
        Debug.Log("didClickInterstitial: " + location);
    }

    void didCacheInterstitial(CBLocation location)
    {
        Debug.Log("didCacheInterstitial: " + location);
    }
    #endregion 
    #region Admobs

    /// <summary>
    /// Hides the AdMob banner but disposes the Audience Network one. Afterwards only LoadBanner_FB
    /// brings the Audience Network banner back, while RequestBanner reshows the hidden AdMob view.
    /// </summary>
    public void HideBanner()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            if (bannerView != null)
            {
                bannerView.Hide();
            }
            if (adView_FBbanner)
            {
                adView_FBbanner.Dispose();
            }
        }
    }
    //Request Banner
    void RequestBanner()
    {
        // Reached from the Audience Network banner's error callback. The AdMob view is created
        // only on the first call, so the ID chosen then stays with it.
        string adbannerId = string.Empty;
        if (TestAdsEnable)
            adbannerId = "ca-app-pub-3940256099942544/6300978111";
        else
        {

            adbannerId = BannerAndroidId;
        }
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            if (bannerView == null)
            {
                //Create Admob banner
                bannerView = new BannerView(adbannerId, GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Top);
            }

            AdRequest request = null;
            // npa is "0" (personalized ads allowed) only when consent is 1. A declined or
            // unanswered consent asks for non-personalized ads.
            if (PlayerPrefs.GetInt("GDPRPolicy") == 1)
            {
                request = new AdRequest.Builder().AddExtra("npa", "0").Build();
            }
            else
            {
                request = new AdRequest.Builder().AddExtra("npa", "1").Build();
            }
            //Load Banner
            bannerView.LoadAd(request);


            //Show Banner After Load
            bannerView.Show();
        }

    }
    //Request Interstitial
    void RequestInterstitial()
    {
        // Destroys the previous interstitial, builds a new one with the chosen ID, attaches the
        // five handlers and loads it using the same npa rule as RequestBanner.
        string interstitialId = string.Empty;

        if (TestAdsEnable)
            interstitialId = "ca-app-pub-3940256099942544/1033173712";
        else
        {

            interstitialId = InterstitialAndroidId;
        }

        //Create Interstitial
        if (interstitial != null) { interstitial.Destroy(); }
        interstitial = new GoogleMobileAds.Api.InterstitialAd(interstitialId);
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        //set ads for userconsent
        AdRequest request = null;
        if (PlayerPrefs.GetInt("GDPRPolicy") == 1)
        {
            request = new AdRequest.Builder().AddExtra("npa", "0").Build();
        }
        else
        {
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        }

        //Load Interstitial 
        interstitial.LoadAd(request);
    }

    //Show Interstitial
    public void ShowInterstitial()
    {
        // Shows the AdMob interstitial only once it has finished loading; otherwise it shows an
        // AppLovin interstitial. In both cases a new AdMob request replaces the current one.
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            if (interstitial != null && interstitial.IsLoaded())
            {
                interstitial.Show();
                //Request New Intertisial
                RequestInterstitial();
            }
            else
            {
                ShowAppLovin();
                RequestInterstitial();
            }
        }
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("Interstitialload success: " + args.ToString());
    }

    /// <summary>
    /// Every AdMob interstitial load failure shows an AppLovin interstitial right away, including
    /// failures of the load that InitAllAds starts.
    /// </summary>
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Interstitial Failed to load: " + args.Message);

        ShowAppLovin();
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        Debug.Log("Interstitial opens/Clicked: " + args.ToString());
    }
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        Debug.Log("Interstitial closed: " + args.ToString());
    }
    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        Debug.Log("ad click caused the user to leave the application" + args.ToString());
    }
    #endregion
    /// <summary>
    /// Both links are set in the inspector under the Rate_Us &amp; MoreApps header.
    /// </summary>
    public void RateUs()
    {
        Application.OpenURL(rateUsLink);
    }

    public void MoreApps()
    {
        Application.OpenURL(moreAppsLink);
    }
    public void PrivacyPolicy()
    {
        if (is3BeesGame)
        {
            Application.OpenURL(bees_PrivacyPolicyURL);
        }
        else if (is3CoderGame)
        {
            Application.OpenURL(coder_PrivacyPolicyURL);
        }
        else if (isTALDATEC)
        {
            Application.OpenURL(TALDATEC_PrivacyPolicyURL);
        }
    }
}

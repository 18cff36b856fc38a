// Stand-ins for the ad networks, which are not here: AdMob (GoogleMobileAds.Api), Audience Network,
// Unity Ads (UnityEngine.Advertisements), Chartboost and AppLovin. No ad is fetched or drawn. A load
// with an empty id fails through the network's own failure callback; any other load fills. A show
// of a ready ad prints "[ad] <network> <format> shown", uses it up and fires the close callbacks; a
// show with nothing ready shows nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdSize { SmartBanner }
    public enum AdPosition { Top }

    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// Key and value are ignored here and the builder is returned unchanged, whereas
            /// AdMob's builder records the extra on the request.
            /// </summary>
            public Builder AddExtra(string key, string value) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class BannerView
    {
        readonly string id;
        bool loaded;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { id = adUnitId; }
        public void LoadAd(AdRequest request)
        {
            // The load finishes at once with no network request, whereas AdMob loads
            // asynchronously and reports the result later.
            loaded = id != "";
            Console.WriteLine("[ad] AdMob banner " + (loaded ? "loaded" : "failed to load"));
        }
        public void Show() { if (loaded) Console.WriteLine("[ad] AdMob banner shown"); }
        public void Hide() { if (loaded) Console.WriteLine("[ad] AdMob banner hidden"); }
        public void Destroy() => loaded = false;
    }

    public class InterstitialAd
    {
        readonly string id;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public InterstitialAd(string adUnitId) { id = adUnitId; }
        public void LoadAd(AdRequest request)
        {
            loaded = id != "";
            Console.WriteLine("[ad] AdMob interstitial " + (loaded ? "loaded" : "failed to load"));
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
        }
        public bool IsLoaded() => loaded;
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("[ad] AdMob interstitial shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
        public void Destroy() => loaded = false;
    }
}

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50 }
    public enum AdPosition { TOP }

    public class AdView
    {
        readonly string id;
        bool loaded;
        public Action AdViewDidLoad, AdViewWillLogImpression, AdViewDidClick;
        public Action<string> AdViewDidFailWithError;
        public AdView(string placementId, AdSize size) { id = placementId; }
        public void Register(GameObject gameObject) { }
        public void LoadAd()
        {
            loaded = id != "";
            Console.WriteLine("[ad] AudienceNetwork banner " + (loaded ? "loaded" : "failed to load"));
            if (loaded) AdViewDidLoad?.Invoke();
            else AdViewDidFailWithError?.Invoke("no placement id");
        }
        public void Show(AdPosition position)
        {
            if (!loaded) return;
            Console.WriteLine("[ad] AudienceNetwork banner shown");
            AdViewWillLogImpression?.Invoke();
        }
        public void Dispose() => loaded = false;
        public static implicit operator bool(AdView view) => view is not null;
    }

    public class InterstitialAd
    {
        readonly string id;
        bool loaded;
        public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick, interstitialAdDidClose, interstitialAdActivityDestroyed;
        public Action<string> InterstitialAdDidFailWithError;
        public InterstitialAd(string placementId) { id = placementId; }
        public void Register(GameObject gameObject) { }
        public void LoadAd()
        {
            loaded = id != "";
            Console.WriteLine("[ad] AudienceNetwork interstitial " + (loaded ? "loaded" : "failed to load"));
            if (loaded) InterstitialAdDidLoad?.Invoke();
            else InterstitialAdDidFailWithError?.Invoke("no placement id");
        }
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("[ad] AudienceNetwork interstitial shown");
            InterstitialAdWillLogImpression?.Invoke();
            interstitialAdDidClose?.Invoke();
        }
        public void Dispose() => loaded = false;
    }
}

namespace UnityEngine.Advertisements
{
    public class MetaData
    {
        internal readonly string category;
        internal readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public MetaData(string category) { this.category = category; }
        public void Set(string key, string value) => values[key] = value;
    }

    public static class Advertisement
    {
        static bool ready;
        public static void Initialize(string gameId)
        {
            // Any non-empty game id makes the video ready at once, whereas Unity Ads initializes
            // asynchronously and is only ready after an ad has been fetched.
            ready = gameId != "";
            Console.WriteLine("[ad] UnityAds video " + (ready ? "loaded" : "failed to load"));
        }
        public static bool IsReady() => ready;
        public static void Show()
        {
            if (!ready) return;
            ready = false;
            Console.WriteLine("[ad] UnityAds video shown");
        }
        public static void SetMetaData(MetaData metaData)
        {
            foreach (var v in metaData.values) Console.WriteLine($"[ad] UnityAds {metaData.category} {v.Key} {v.Value}");
        }
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static readonly CBLocation Default = new CBLocation("Default");
        public override string ToString() => name;
    }

    public enum CBImpressionError { NO_AD_FOUND }

    /// <summary>Has an interstitial ready only once setAutoCacheAds(true) was called.</summary>
    public static class Chartboost
    {
        static bool autoCache;
        public static event Action<bool> didInitialize;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial;
        public static void restrictDataCollection(bool shouldRestrict) => Console.WriteLine("[ad] Chartboost restrict data collection " + shouldRestrict);
        public static void setAutoCacheAds(bool autoCacheAds) => autoCache = autoCacheAds;
        public static void showInterstitial(CBLocation location)
        {
            if (!autoCache)
            {
                didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NO_AD_FOUND);
                return;
            }
            Console.WriteLine("[ad] Chartboost interstitial shown");
            didDismissInterstitial?.Invoke(location);
            didCloseInterstitial?.Invoke(location);
        }
    }
}

/// <summary>
/// Sends its event codes with SendMessage("onAppLovinEventReceived", code) to the object named by
/// SetUnityAdListener. Its loads fill while the app's manifest holds an SDK key.
/// </summary>
public static class AppLovin
{
    /// <summary>The SDK key the app's manifest holds; the build (here the host) sets it.</summary>
    public static string SdkKey = "";
    static bool interstitial, rewarded;
    static string listener = "";

    /// <summary>
    /// Does nothing here, whereas AppLovin's call starts the SDK.
    /// </summary>
    public static void InitializeSdk() { }
    public static void SetHasUserConsent(string hasUserConsent) => Console.WriteLine("[ad] AppLovin user consent " + hasUserConsent);
    public static void SetUnityAdListener(string gameObjectName) => listener = gameObjectName;
    public static void PreloadInterstitial()
    {
        interstitial = SdkKey != "";
        Console.WriteLine("[ad] AppLovin interstitial " + (interstitial ? "loaded" : "failed to load"));
        Send(interstitial ? "LOADEDINTER" : "LOADINTERFAILED");
    }
    public static void LoadRewardedInterstitial()
    {
        rewarded = SdkKey != "";
        Console.WriteLine("[ad] AppLovin rewarded video " + (rewarded ? "loaded" : "failed to load"));
        Send(rewarded ? "LOADEDREWARDED" : "LOADREWARDEDFAILED");
    }
    public static bool IsIncentInterstitialReady() => rewarded;
    public static void ShowInterstitial()
    {
        if (!interstitial) return;
        interstitial = false;
        Console.WriteLine("[ad] AppLovin interstitial shown");
        Send("DISPLAYEDINTER");
        Send("HIDDENINTER");
    }
    public static void ShowRewardedInterstitial()
    {
        if (!rewarded) return;
        rewarded = false;
        Console.WriteLine("[ad] AppLovin rewarded video shown");
        Send("REWARDAPPROVEDINFO");
        Send("HIDDENREWARDED");
    }
    static void Send(string code) => GameObject.Find(listener)?.SendMessage("onAppLovinEventReceived", code);
}

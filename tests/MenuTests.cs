/*
 * Tests the scene the Play constructor starts in: the consent answer and how it reaches each ad
 * network, the fallback order between networks, the remove-ads switch, the links, the settings
 * toggles stored in PlayerPrefs and the store purchase. Ads is the AdsManager singleton. Some
 * tests clear one of its IDs, or AppLovin's SdkKey, before a call and then expect the next
 * network's marker line in the captured output.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    static AdsManager Ads => AdsManager.instance;

    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 0)]
    public void ConsentAnswerIsSavedGivenToEachNetworkAndStartsTheAds(bool agree, int saved)
    {
        // bool.ToString gives True or False, so the Chartboost line expects the negation
        // capitalised, while the AppLovin and UnityAds lines expect lower case. Either answer
        // hides the dialog and starts the banner.
        Run("AdsManager.SetGDPRActivation " + agree);
        Assert.Equal(saved, PlayerPrefs.GetInt("GDPRPolicy"));
        Assert.False(Shown("GDPRDialog"));
        Assert.Contains("[ad] Chartboost restrict data collection " + !agree, Printed);
        Assert.Contains("[ad] AppLovin user consent " + agree.ToString().ToLower(), Printed);
        Assert.Contains("[ad] UnityAds gdpr consent " + agree.ToString().ToLower(), Printed);
        Assert.Contains("[ad] AudienceNetwork banner shown", Printed);
    }

    [Fact]
    public void SavedAnswerStartsTheAdsWithoutTheDialog()
    {
        // A saved 0 counts as an answer, unlike the -1 stored on a first run, so reloading scene 0
        // skips the dialog and starts the ads.
        PlayerPrefs.SetInt("GDPRPolicy", 0);
        Run("load 0");
        Assert.False(Shown("GDPRDialog"));
        Assert.Contains("[ad] AudienceNetwork banner shown", Printed);
    }

    [Fact]
    public void RemoveAdsSkipsEveryAd()
    {
        // With remove_ads at 1, none of the marker words appear, even though consent and every
        // show call are run.
        PlayerPrefs.SetInt("remove_ads", 1);
        Run("AdsManager.SetGDPRActivation true", "AdsManager.ShowInterstitial_FB", "AdsManager.ShowUnityAd", "AdsManager.ShowChartBoost");
        Assert.DoesNotContain("banner", Printed);
        Assert.DoesNotContain("interstitial", Printed);
        Assert.DoesNotContain("shown", Printed);
    }

    [Fact]
    public void AudienceNetworkBannerFailingFallsBackToAdMob()
    {
        // After the banner ID is cleared, the AudienceNetwork failure line is expected, followed
        // by an AdMob banner.
        Ads.FB_Banner_AndroidID = "";
        Run("AdsManager.SetGDPRActivation true");
        Assert.Contains("[ad] AudienceNetwork banner failed to load", Printed);
        Assert.Contains("[ad] AdMob banner shown", Printed);
    }

    [Fact]
    public void InterstitialGoesToAudienceNetworkThenAdMob()
    {
        Run("AdsManager.SetGDPRActivation true", "AdsManager.ShowInterstitial_FB");
        Assert.Contains("[ad] AudienceNetwork interstitial shown", Printed);
        // The interstitial ID is cleared after the first show and LoadInterstitial_FB runs again,
        // so the next show falls through to AdMob.
        Ads.FB_Interstitial_AndroidID = "";
        Run("AdsManager.LoadInterstitial_FB", "AdsManager.ShowInterstitial_FB");
        Assert.Contains("[ad] AdMob interstitial shown", Printed);
    }

    [Fact]
    public void AdMobInterstitialNotLoadedFallsBackToAppLovinThroughItsHandler()
    {
        // With both interstitial IDs cleared, the AdMob load failure is logged, and its handler
        // then shows an AppLovin interstitial.
        Ads.InterstitialAndroidId = "";
        Ads.FB_Interstitial_AndroidID = "";
        Run("AdsManager.SetGDPRActivation true", "AdsManager.ShowInterstitial_FB");
        Assert.Contains("Interstitial Failed to load: ", Printed);
        Assert.Contains("[ad] AppLovin interstitial shown", Printed);
    }

    [Fact]
    public void UnityAdShowsWhenReadyElseAppLovin()
    {
        Run("AdsManager.SetGDPRActivation true", "AdsManager.ShowUnityAd");
        Assert.Contains("[ad] UnityAds video shown", Printed);
        Assert.DoesNotContain("[ad] AppLovin interstitial shown", Printed);
        // Unity ads are initialised again with the ID cleared, after which ShowUnityAd falls back
        // to an AppLovin interstitial.
        Ads.UnityAd_AndroidId = "";
        Run("AdsManager.InitAllAds", "AdsManager.ShowUnityAd");
        Assert.Contains("[ad] AppLovin interstitial shown", Printed);
    }

    [Fact]
    public void ChartboostShowsAndOnFailureFallsBackToAdMob()
    {
        Run("AdsManager.SetGDPRActivation true", "AdsManager.ShowChartBoost");
        Assert.Contains("[ad] Chartboost interstitial shown", Printed);
        Assert.DoesNotContain("[ad] AdMob interstitial shown", Printed);
        // Turning off Chartboost caching makes the next show fail with didFailToLoadInterstitial,
        // and AdMob shows instead.
        Chartboost.setAutoCacheAds(false);
        Run("AdsManager.ShowChartBoost");
        Assert.Contains("didFailToLoadInterstitial", Printed);
        Assert.Contains("[ad] AdMob interstitial shown", Printed);
    }

    [Fact]
    public void RewardedVideoIsLoadedWhenAskedForAndShownThroughAppLovin()
    {
        AppLovin.LoadRewardedInterstitial();
        var key = AppLovin.SdkKey;
        AppLovin.SdkKey = "";
        // The second load runs with SdkKey cleared, and then the key is restored. The first
        // availability check returns false and the second true, so the check itself loads a video
        // when none is ready.
        AppLovin.LoadRewardedInterstitial();
        AppLovin.SdkKey = key;
        Assert.False(Ads.CheckRewardedVideoIsAvailable());
        Assert.True(Ads.CheckRewardedVideoIsAvailable());
        Run("AdsManager.ShowRewardedVideo");
        Assert.Contains("[ad] AppLovin rewarded video shown", Printed);
    }

    [Fact]
    public void AppLovinHiddenEventsMakeApplovinCustomEventsLoadTheNextAd()
    {
        Run("AdsManager.SetGDPRActivation true");
        // Showing the rewarded video leaves another one ready. Two interstitials in a row are both
        // shown, counted by splitting the output on the marker.
        AppLovin.ShowRewardedInterstitial();
        Assert.True(AppLovin.IsIncentInterstitialReady());
        AppLovin.ShowInterstitial();
        AppLovin.ShowInterstitial();
        Assert.Equal(2, Printed.Split("[ad] AppLovin interstitial shown").Length - 1);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        // Each link command prints its own address.
        Run("AdsManager.RateUs", "AdsManager.MoreApps", "AdsManager.PrivacyPolicy");
        Assert.Contains("[url] https://store.example/rate", Printed);
        Assert.Contains("[url] https://store.example/more", Printed);
        Assert.Contains("[url] https://privacy.example/policy-a", Printed);
    }

    [Fact]
    public void SettingsFirstRunSavesDefaultsAndShowsThem()
    {
        // After the Play constructor deletes PlayerPrefs, the menu saves these defaults. Sound and
        // music 0 mean on, shadows 1 means off with quality level 3, transmission 1 is automatic,
        // and tilt sensitivity is 1.
        Assert.Equal(0, PlayerPrefs.GetInt("sounds"));
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("tiltsens"));
        Assert.Equal(1, PlayerPrefs.GetInt("transmission"));
        Assert.Equal(1, PlayerPrefs.GetInt("shadows"));
        Assert.True(Shown("SoundOn") && Shown("MusicOn") && Shown("ShadowsOff") && Shown("Automatic"));
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal(1f, GameObject.Find("TiltSensitivity").GetComponent<Slider>().value);
    }

    [Fact]
    public void SettingsShowSavedChoices()
    {
        // The opposite values read back as sound off, music off, shadows on, manual, quality level
        // 4 and a 1.5 slider, and they mute the click and music sources.
        PlayerPrefs.SetInt("sounds", 1);
        PlayerPrefs.SetInt("music", 1);
        PlayerPrefs.SetInt("shadows", 0);
        PlayerPrefs.SetInt("transmission", 2);
        PlayerPrefs.SetFloat("tiltsens", 1.5f);
        Run("load 0");
        Assert.True(Shown("SoundOff") && Shown("MusicOff") && Shown("ShadowsOn") && Shown("Manual"));
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal(1.5f, GameObject.Find("TiltSensitivity").GetComponent<Slider>().value);
        Assert.True(GameObject.Find("ButtonClick").GetComponent<AudioSource>().mute);
        Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void SoundAndMusicToggleBothWays()
    {
        var click = GameObject.Find("ButtonClick").GetComponent<AudioSource>();
        var music = GameObject.Find("Music").GetComponent<AudioSource>();
        // soundNext and MusicNext flip between 0 and 1, updating the on and off objects and the
        // mute flags together.
        Run("GameSettings.soundNext", "GameSettings.MusicNext");
        Assert.Equal(1, PlayerPrefs.GetInt("sounds"));
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.True(Shown("SoundOff") && Shown("MusicOff") && !Shown("SoundOn") && !Shown("MusicOn"));
        Assert.True(click.mute && music.mute);
        Run("GameSettings.soundNext", "GameSettings.MusicNext");
        Assert.Equal(0, PlayerPrefs.GetInt("sounds"));
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.True(Shown("SoundOn") && Shown("MusicOn"));
        Assert.False(click.mute || music.mute);
    }

    [Fact]
    public void ShadowsTransmissionAndTiltAreSaved()
    {
        // ShadowNext switches shadows and quality level together (0 with 4, 1 with 3), and
        // TransmissionControl switches between 1 and 2. Tilt sensitivity is saved from the slider
        // only when TiltSensitivity runs.
        Run("GameSettings.ShadowNext", "GameSettings.TransmissionControl");
        Assert.Equal(0, PlayerPrefs.GetInt("shadows"));
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal(2, PlayerPrefs.GetInt("transmission"));
        Assert.True(Shown("ShadowsOn") && Shown("Manual"));
        Run("GameSettings.ShadowNext", "GameSettings.TransmissionControl");
        Assert.Equal(1, PlayerPrefs.GetInt("shadows"));
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal(1, PlayerPrefs.GetInt("transmission"));
        Run("slide TiltSensitivity 1.75", "GameSettings.TiltSensitivity");
        Assert.Equal(1.75f, PlayerPrefs.GetFloat("tiltsens"));
    }

    [Fact]
    public void StoreEventsAreLoggedAndAPurchaseIsNeverPaid()
    {
        // The purchase attempt logs initialisation and then failure, and remove_ads is not set to
        // 1.
        Run("InAppManager.BuyProduct remove_ads");
        Assert.Contains("IAP onInitialized", Printed);
        Assert.Contains("IAP onFailure", Printed);
        Assert.NotEqual(1, PlayerPrefs.GetInt("remove_ads"));
    }
}

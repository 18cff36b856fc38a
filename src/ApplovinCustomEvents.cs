/*
 * Receives the AppLovin event strings sent to the listener name that AdsManager registers. After
 * an interstitial or rewarded ad is hidden, it loads the next one so a later show has an ad ready.
 * Start keeps one persistent instance by destroying any older one.
 */
using UnityEngine;

public class ApplovinCustomEvents : MonoBehaviour {
    static ApplovinCustomEvents instance;

    // Use this for initialization
    void Start () {
        if (instance != null)
            Destroy(instance.gameObject);
        instance = this;
        DontDestroyOnLoad(gameObject);
	}
	
    /// <summary>
    /// Events are matched by substring, except LOADINTERFAILED, which must match exactly. The two
    /// if chains are independent, so one string can trigger one branch in each.
    /// </summary>
    void onAppLovinEventReceived(string ev)
    {
        if (ev.Contains("DISPLAYEDINTER"))
        {
        }
        else if (ev.Contains("HIDDENINTER"))
        {
            AppLovin.PreloadInterstitial();
        }
        else if (ev.Contains("LOADEDINTER") || ev.Equals("LOADINTERFAILED"))
        {
        }
        
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
        }
        else if (ev.Contains("LOADEDREWARDED") || ev.Contains("LOADREWARDEDFAILED"))
        {
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            AppLovin.LoadRewardedInterstitial();
        }
    }

}

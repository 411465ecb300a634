// Stand-in for the phone's ad, rating and analytics SDK (not rebuilt): nothing is shown, each call
// writes a line. An interstitial with a callback answers that the ad ran to its end; a rating
// request answers that no rating was given.
using UnityEngine;

public class AndroidSDK
{
    public static readonly AndroidSDK Instance = new AndroidSDK();

    /// <summary>Seconds until the banner shows.</summary>
    public static float bannertime;

    bool bannerShown;

    public void CAll_ShowInterstitialAd(AndroidSDKGameEvent<bool> callback)
    {
        Debug.Log("AndroidSDK: interstitial ad");
        if (callback != null)
            callback(true);
    }

    public void CAll_ShowOpenAd()
    {
        Debug.Log("AndroidSDK: open ad");
    }

    public void CAll_DestroyBannerAd()
    {
        Debug.Log("AndroidSDK: banner hidden");
        bannerShown = false;
    }

    /// <summary>Counts bannertime down and shows the banner once it reaches 0.</summary>
    public void Update_BannerIsShow()
    {
        bannertime -= Time.deltaTime;
        if (bannertime <= 0 && !bannerShown)
        {
            bannerShown = true;
            Debug.Log("AndroidSDK: banner shown");
        }
    }

    public void Rate(AndroidSDKGameEvent<bool> callback, bool illegal)
    {
        Debug.Log("AndroidSDK: rating asked");
        callback(false);
    }

    public void GA_Event(string name)
    {
        Debug.Log("AndroidSDK: event " + name);
    }
}

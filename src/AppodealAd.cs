/*
 * Wraps the Appodeal SDK as a persistent singleton that shows ads and receives rewarded-video
 * callbacks. TryShow records whether the video was requested for a reborn. When the SDK reports a
 * finished video, the callback only sets a flag. The next Update then passes the reward to
 * AdManager.GiveReward with success true and clears the flag. Interstitial display returns the
 * SDK's show result, which AdManager stores.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;


public class AppodealAd : MonoBehaviour, IRewardedVideoAdListener, IInterstitialAd, IRewardedVideoAd
{
    bool rebornAd = false;
    bool giveReward;

    public static AppodealAd Instance = null;

    void Awake()
    {
        if (Instance != null)
        {
            // Only this duplicate component is destroyed, not its GameObject.
            DestroyImmediate(this);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this);
            Initialise();
        }
    }

    public void Initialise()
    {
        Debug.Log("Initialising Appodeal");
        string appKey = "YOUR_APPODEAL_APP_KEY";
        Appodeal.disableNetwork("mopub");
        Appodeal.disableLocationPermissionCheck();
        // Called with an ad type mask; isLoaded and show use 1 for interstitial and REWARDED_VIDEO
        // (128) for rewarded video, and 129 is their sum, enabling both.
        Appodeal.initialize(appKey, 129);
        Appodeal.setRewardedVideoCallbacks(this);
    }

    public bool isInterstitialReady()
    {
        return Appodeal.isLoaded(1);
    }

    public bool isReady()
    {
        return Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
    }

    public bool TryShow(bool rebornAd = false)
    {
        // Stored so that the finished-video callback, which arrives later, knows which reward to
        // give.
        this.rebornAd = rebornAd;
        return Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    public bool TryShowInterstitial()
    {
        return Appodeal.show(1);
    }

    public void onRewardedVideoLoaded()
    {
        print("Video loaded");
    }

    public void onRewardedVideoFailedToLoad()
    {
        print("Video failed");
    }

    public void onRewardedVideoShown()
    {
        print("Video shown");
    }

    public void onRewardedVideoClosed()
    {
        print("Video closed");
    }

    public void onRewardedVideoFinished(int amount, string name)
    {
        // Only a flag is set here; the reward itself is handed out from the next Update.
        giveReward = true;
        Debug.Log("Reward: " + amount + " " + name);
    }

    void Update()
    {
        if (giveReward)
        {
            AdManager.Instance.GiveReward(rebornAd, true);
            giveReward = false;
        }
    }
}

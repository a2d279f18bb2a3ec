/*
 * Keeps one persistent ad coordinator that forwards rewarded and interstitial requests to the
 * AppodealAd singleton and turns a rewarded video's outcome into a game reward. Static flags in
 * RandomProvider link the two ad kinds. A shown interstitial sets showedAdLastTime, which makes
 * the next rewarded-ready check answer false once and then clears it. Rewards come back through
 * the public GiveReward overload, which AppodealAd calls with a success flag.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using Soomla.Store;

public class AdManager : MonoBehaviour
{
    public static AdManager Instance;

    IRewardedVideoAd rewardAd;
    IInterstitialAd intersAd;
    // Use this for initialization
    void Start()
    {
        // The first AdManager to start claims Instance; any later copy destroys its whole
        // GameObject, so one survives scene loads.
        if (Instance)
        {
            if (this != Instance)
            {
                DestroyImmediate(this.gameObject);
            }
        }
        else
        {
            DontDestroyOnLoad(this);
            Instance = this;
            Initialise();
            
        }
    }

    void Initialise()
    {
        InitAdsLists();
    }

    void InitAdsLists()
    {
        Debug.Log("Initialising admanager");
        // Both fields refer to the same AppodealAd object, which implements both ad interfaces.
        rewardAd = AppodealAd.Instance;
        intersAd = AppodealAd.Instance;
    }

    public void ShowRewardedAd(bool rebornForAd = false)
    {
        rewardAd.TryShow(rebornForAd);
    }

    public bool isRewardedAdReady(bool rebornForAd = false)
    {
        // The flag is consumed here, so it suppresses one ready check and the following call asks
        // the SDK again.
        if(RandomProvider.showedAdLastTime)
        {
            RandomProvider.showedAdLastTime = false;
            return false;
        }
        return isRewardedAdReadyRaw(rebornForAd);
    }

    public bool isRewardedAdReadyRaw(bool rebornForAd = false)
    {
        return rewardAd.isReady();
    }

    void GiveReward(bool isRebornReward)
    {
        if (isRebornReward)
        { 
            MenuManager.menuManager.Reborn();
        }
        else
        {
            PrefsManager.AddCoin(30);
            MenuManager.menuManager.CheckRebornButtonEnable();
        }
    }

    public void GiveReward(bool isRebornReward, bool sucess)
    {
        if (sucess)
        {
            AdManager.Instance.GiveReward(isRebornReward);
        }
        else if (isRebornReward)
        {
            RandomProvider.adForReborn = false;
            MenuManager.menuManager.ShowChallengeAndLoseMenu();
        }
    }

    public void ShowNormalAd()
    {
        // Runs only when adsCounter is a multiple of 7, e.g. 0, 7 or 14. Owning the ads-block item
        // then skips the interstitial.
        if(RandomProvider.adsCounter % 7 == 0)
        {
            if (StoreInventory.GetItemBalance(MinikAssets.PIC_ADS_BLOCK_ID) > 0)
                return;
            RandomProvider.showedAdLastTime = intersAd.TryShowInterstitial();
        }
    }
}

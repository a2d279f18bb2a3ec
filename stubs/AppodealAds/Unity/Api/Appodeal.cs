// Stand-in for the Appodeal ad SDK: an ad stand-in, no network. The ad types of the initialised mask
// are always loaded; showing one plays it at once.
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int REWARDED_VIDEO = 128;

        private static int adTypes;
        private static IRewardedVideoAdListener rewardedVideoListener;

        public static void initialize(string appKey, int adTypes)
        {
            Appodeal.adTypes = adTypes;
        }

        public static void disableNetwork(string network)
        {
            Debug.Log("Appodeal stand-in: network " + network + " disabled");
        }

        public static void disableLocationPermissionCheck()
        {
            Debug.Log("Appodeal stand-in: no location permission check");
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedVideoListener = listener;
        }

        public static bool isLoaded(int adType)
        {
            return adType != 0 && (adTypes & adType) == adType;
        }

        /// <summary>
        /// A rewarded video calls the listener's shown, finished and closed callbacks; an interstitial
        /// writes a log line. False for a type that is not loaded.
        /// </summary>
        public static bool show(int adType)
        {
            if (!isLoaded(adType))
            {
                return false;
            }
            if (adType == REWARDED_VIDEO)
            {
                Debug.Log("Appodeal stand-in: rewarded video shown");
                if (rewardedVideoListener != null)
                {
                    rewardedVideoListener.onRewardedVideoShown();
                    rewardedVideoListener.onRewardedVideoFinished(1, "reward");
                    rewardedVideoListener.onRewardedVideoClosed();
                }
            }
            else
            {
                Debug.Log("Appodeal stand-in: interstitial shown");
            }
            return true;
        }
    }
}

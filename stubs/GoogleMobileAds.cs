// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), a plain stand-in of the ad
// service: no ad is fetched or shown; a loaded rewarded video "plays" at once when shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("MobileAds initialized: " + appId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        private string loadedUnit;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loadedUnit = adUnitId;
            Debug.Log("Rewarded video loaded: " + adUnitId);
        }

        public bool IsLoaded()
        {
            return loadedUnit != null;
        }

        /// <summary>
        /// Plays the loaded ad: rewards, then closes; nothing is loaded until the next LoadAd.
        /// </summary>
        public void Show()
        {
            if (loadedUnit == null)
            {
                return;
            }
            Debug.Log("Rewarded video shown: " + loadedUnit);
            loadedUnit = null;
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

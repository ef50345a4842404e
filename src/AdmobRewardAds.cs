using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using DG.Tweening;

/// <summary>
/// Registers with the rewarded video singleton, grants a continue when a reward fires, and reloads
/// after every close.
/// </summary>
public class AdmobRewardAds : MonoBehaviour
{
    private RewardBasedVideoAd rewardBasedVideo;

    public Ctr ctr;

    public void Start()
    {

        // This string is passed to MobileAds.Initialize, while the rewarded unit id is set
        // separately in RequestRewardBasedVideo.
        string appId = "YOUR_ADMOB_APP_ID";

        // Initialize the Google Mobile Ads SDK.


        MobileAds.Initialize(appId);
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;

        this.RequestRewardBasedVideo();
    }
    /// <summary>
    /// The singleton holds one ad at a time, so a new one is requested on close or the next offer
    /// finds nothing loaded.
    /// </summary>
    private void HandleRewardBasedVideoClosed(object sender, System.EventArgs e)
    {
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Runs from the ad SDK's callback and passes straight into the game-over state to resume
        // play.
        ctr.gameOverState.EnterRewardAdsStartGame();

    }


    private void RequestRewardBasedVideo()
    {
        // Create an empty ad request.
        string adUnitId = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
        AdRequest request = new AdRequest.Builder().Build();

        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(request, adUnitId);


    }
    public void OnClickUserOptToWatchAd()
    {


        // When no ad is loaded the click does nothing and no continue is granted.
        if (this.rewardBasedVideo.IsLoaded())
        {

            this.rewardBasedVideo.Show();


        }
    }
}

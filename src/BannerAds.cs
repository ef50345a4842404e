/*
 * Initializes Unity Ads with the configured game ID, then polls every half second until the banner
 * placement is ready and shows it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class BannerAds : MonoBehaviour
{
    public bool testMode = false;
    public string bannerPlacement = "TJZBanner";

    public const string gameID = "YOUR_UNITY_ADS_GAME_ID";

    void Start()
    {
        //加载Monetairzation模块
        Advertisement.Initialize(gameID, testMode);
        StartCoroutine(ShowBannerWhenReady());
    }

    IEnumerator ShowBannerWhenReady()
    {
        // Readiness is polled for the literal placement name, not for the bannerPlacement field.
        while (!Advertisement.IsReady("TJZBanner"))
        {
            yield return new WaitForSeconds(0.5f);
        }
        Advertisement.Banner.Show(bannerPlacement);
    }
}

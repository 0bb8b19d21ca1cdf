/*
 * Starts the Google Mobile Ads SDK, shows a bottom banner and wires up the rewarded-video events.
 * RequestRewardBasedVideo loads a video; when it loads, or fails to, the handler hides the loading
 * panel and calls Show. A granted reward adds 500 to the Cash of the User on the GameManager
 * object. Work that touches Unity objects from the ad callbacks is queued through
 * UnityMainThreadDispatcher so it runs on the main thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using GoogleMobileAdsMediationTestSuite.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TestSuite : MonoBehaviour
{
    public BannerView bannerView;
    private RewardBasedVideoAd rewardBasedVideo;
    public GameObject loadingPanel;
    private static Action bt;
    private string appId = "YOUR_ADMOB_APP_ID";
    // Start is called before the first frame update
    void Start()
    {
        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        this.rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        this.RequestBanner();
    }

    // The video ad outlives the scene, so the handlers are let go with this component.
    void OnDestroy()
    {
        this.rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
    }

    public void StartSuite()
    {
        // Opens the mediation test suite with the same app id.
        MediationTestSuite.Show(appId);
    }

    private void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        // Create a 320x50 banner at the bottom of the screen.
        this.bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        this.bannerView.LoadAd(request);
    }

    public void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

        AdRequest request = new AdRequest.Builder().Build();
        this.rewardBasedVideo.LoadAd(request, adUnitId);
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
        UnityMainThreadDispatcher.Instance().Enqueue(CloseLoadingPanel());
        // Show runs directly in the callback, while the panel change waits for the dispatcher.
        this.rewardBasedVideo.Show();
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received");
        UnityMainThreadDispatcher.Instance().Enqueue(CloseLoadingPanel());
        this.rewardBasedVideo.Show();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
        // The reward's amount is only printed; Cash always rises by a fixed 500, and an active
        // object named GameManager must carry a User.
        UnityMainThreadDispatcher.Instance().Enqueue(() =>
        {
            GameObject.Find("GameManager").GetComponent<User>().Cash += 500;
        });
    }

    /// <summary>
    /// The load and failure handlers hide this panel again.
    /// </summary>
    public void ShowLoadingPanel()
    {
        this.loadingPanel.SetActive(true);
    }

    /// <summary>
    /// A coroutine so the dispatcher can queue it; the panel hides at once and the routine ends
    /// after one frame.
    /// </summary>
    public IEnumerator CloseLoadingPanel()
    {
        this.loadingPanel.SetActive(false);
        yield return null;
    }
}

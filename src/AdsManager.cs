/*
 * Routes ad requests to two networks: Unity Ads plays rewarded videos and Appodeal plays
 * interstitials. Appodeal is also the fallback when a rewarded video fails. Start initializes both
 * networks. ShowRewardedVideo remembers the requesting panel, and HandleShowResult uses the show
 * result to decide whether that panel's OnVideoFinished is called.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AdsManager : MonoBehaviour, IRewardedVideoAdListener
{
    public const int RewardPoints = 500;

    public static AdsManager Instance;

    public string AppKey;
    public string UnityId;
    public bool UnityTestMode;
    
    private RewardedAdPanelScript _lastRequester;

    /// <summary>
    /// Keeps the first instance alive across scene loads, and any later copy destroys its own game
    /// object, so Instance stays unique.
    /// </summary>
    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
            Destroy(gameObject);
    }

    void Start()
    {
        Appodeal.initialize(AppKey, Appodeal.INTERSTITIAL);

        if (Advertisement.isSupported)
        {
            // In the editor test mode is forced on, whatever the inspector value says.
            if (Application.isEditor)
                UnityTestMode = true;

            Advertisement.Initialize(UnityId, UnityTestMode);
        }
    }


    public void ShowRewardedVideo(RewardedAdPanelScript requester)
    {
        // Stored because the result arrives later in HandleShowResult, which reads this field, so
        // a second request before that callback replaces the first requester.
        _lastRequester = requester;

        AnalyticManager.Instance.RewardRequested();
        var adOptions = new ShowOptions();
        adOptions.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", adOptions);
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                _lastRequester.OnVideoFinished();
                AnalyticManager.Instance.RewardedVideoFinishedCallback();
                AnalyticManager.Instance.RewardShown();
                break;

            // A skipped video is counted as shown but grants no reward.
            case ShowResult.Skipped:
                AnalyticManager.Instance.RewardShown();
                break;

            // On failure the reward is still granted if an Appodeal interstitial is ready to show
            // instead; otherwise nothing happens and the requester is not told.
            case ShowResult.Failed:
                
                if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
                {
                    Appodeal.show(Appodeal.INTERSTITIAL);
                    _lastRequester.OnVideoFinished();
                }
                break;
        }
    }

    public void ShowInterstitial()
    {
        if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
        {
            Appodeal.show(Appodeal.INTERSTITIAL);
        }
    }
    
    public void onRewardedVideoLoaded()
    {
        
    }


    public void onRewardedVideoFailedToLoad()
    {
    }

    public void onRewardedVideoShown()
    {
    }

    public void onRewardedVideoFinished(int amount, string name)
    {
    }

    public void onRewardedVideoClosed()
    {
    }
}

using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the ad that AdConstants.currentState asks for. A rewarded ad that plays to the end
/// raises gaveRewardMethod; when none is ready, noRewardedVideoMethod.
/// </summary>
public class AdController : MonoBehaviour
{
    public delegate void AdEvent();
    public static event AdEvent gaveRewardMethod;
    public static event AdEvent noRewardedVideoMethod;

    const string rewardedPlacement = "rewardedVideo";
    const string interstitialPlacement = "video";
    const string bannerPlacement = "banner";

    public void ChangeState()
    {
        switch (AdConstants.currentState)
        {
            case AdConstants.States.OnRewarded:
                ShowRewardedAd();
                break;
            case AdConstants.States.OnMainMenu:
            case AdConstants.States.OnGameOver:
                // Rewarded ads stay on offer after ads are bought off; these do not.
                if (AdConstants.shoudDisplayAds() && Advertisement.IsReady(interstitialPlacement))
                {
                    Advertisement.Show(interstitialPlacement);
                }
                break;
        }
    }

    void ShowRewardedAd()
    {
        if (!Advertisement.IsReady(rewardedPlacement))
        {
            if (noRewardedVideoMethod != null)
            {
                noRewardedVideoMethod();
            }
            return;
        }
        Advertisement.Show(rewardedPlacement, new ShowOptions { resultCallback = HandleRewardedResult });
    }

    // A skipped ad earns nothing; one that failed to play counts as no video.
    void HandleRewardedResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            AdConstants.sawRewardedAd = true;
            if (gaveRewardMethod != null)
            {
                gaveRewardMethod();
            }
        }
        else if (result == ShowResult.Failed && noRewardedVideoMethod != null)
        {
            noRewardedVideoMethod();
        }
    }

    public void ShowBannerAd()
    {
        if (AdConstants.shoudDisplayAds())
        {
            Advertisement.Banner.Show(bannerPlacement);
        }
    }

    public void HideBannerAd()
    {
        Advertisement.Banner.Hide();
    }
}

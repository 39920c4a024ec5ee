using UnityEngine;

/// <summary>
/// Ad settings and the state AdController acts on.
/// </summary>
public static class AdConstants
{
    public enum States
    {
        OnMainMenu,
        OnGameOver,
        OnRewarded
    }

    public static States currentState;

    // 1 keeps the banner managed around matches: hidden for the fight, shown after it.
    public static int shouldBannerShowInMatch = 1;

    public static bool sawRewardedAd;
    public static int testCoins;

    public static string packageName = "com.examplestudio.boxing";
    public static string developerAccountLink = "https://play.google.com/store/apps/developer?id=ExampleStudio";

    // False once ads are bought off.
    public static bool shoudDisplayAds()
    {
        return PlayerPrefs.GetInt("NO_ADS", 0) == 0;
    }

    public static void removeAds()
    {
        PlayerPrefs.SetInt("NO_ADS", 1);
        PlayerPrefs.Save();
    }

    // The unlock-modes offer is shown only while the modes are locked.
    public static bool shouldDisplayUnlockMode()
    {
        return GameConstants.GetUnlockMode() != 1;
    }
}

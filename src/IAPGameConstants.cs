using UnityEngine;
using Stores;

/// <summary>
/// In-app purchases. Each buys through the store and grants its item only once the store says
/// it is paid.
/// </summary>
public static class IAPGameConstants
{
    const string NoAdsProduct = "no_ads";
    const string UnlockCharactersProduct = "unlock_all_characters";
    const string UnlockModesProduct = "unlock_all_modes";

    public static void IAP_NoAds()
    {
        Buy(NoAdsProduct);
    }

    public static void IAP_UnlockCharacters()
    {
        Buy(UnlockCharactersProduct);
    }

    public static void IAP_UnlockModes()
    {
        Buy(UnlockModesProduct);
    }

    // Grants again every product the store says this account owns.
    public static void IAP_RestorePurchases()
    {
        Store.Restore(delegate (string[] products)
        {
            if (products == null)
            {
                return;
            }
            foreach (string product in products)
            {
                Grant(product);
            }
        });
    }

    static void Buy(string product)
    {
        Store.Buy(product, delegate (bool paid)
        {
            if (paid)
            {
                Grant(product);
            }
        });
    }

    static void Grant(string product)
    {
        if (product == NoAdsProduct)
        {
            AdConstants.removeAds();
            GameObject ui = GameObject.FindGameObjectWithTag("UI");
            if (ui != null)
            {
                ui.GetComponent<AdController>().HideBannerAd();
            }
        }
        // The fighters are unlocked first, so that an open selection can then hide their locks.
        else if (product == UnlockCharactersProduct)
        {
            GameConstants.SetAllPlayersUnlocked();
            if (PlayerSelectionMenuListener.Share != null && PlayerSelectionMenuListener.Share.gameObject.activeInHierarchy)
            {
                PlayerSelectionMenuListener.Share.UnlockAllPlayersButton();
            }
        }
        // An open episode menu answers this unlock with its own UI; otherwise the data alone is granted.
        else if (product == UnlockModesProduct)
        {
            if (EpisodeMenuScript.Share != null && EpisodeMenuScript.Share.gameObject.activeInHierarchy)
            {
                EpisodeMenuScript.Share.UnlockAllModes();
            }
            else
            {
                GameConstants.SetUnlockMode(1);
            }
        }
    }
}

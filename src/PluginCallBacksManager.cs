/*
 * Turns rewarded-ad results from AdController's static events into game actions. GaveReward acts
 * only when AdConstants.sawRewardedAd is set and clears it first. It then serves the first raised
 * flag in the order PinUpButtonClick, LevelUnlockButton, CharacterUnlockButton, DoubleCoinsButton,
 * otherwise granting 100 coins. Each flag it serves is cleared. NoRewardedVideo shows an alert and
 * reports the miss to analytics.
 */
using UnityEngine;

public class PluginCallBacksManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable()
    {
        AdController.gaveRewardMethod += GaveReward;
		AdController.noRewardedVideoMethod += NoRewardedVideo;

	}

    /// <summary>
    /// Unsubscribing stops a disabled or destroyed manager from being called by later ad events.
    /// </summary>
    void OnDisable()
    {
        AdController.gaveRewardMethod -= GaveReward;
		AdController.noRewardedVideoMethod -= NoRewardedVideo;
    }

    void GaveReward()
    {
        Debug.Log("Reward for User");
 

        if (AdConstants.sawRewardedAd)
        {
            // Cleared before the branches so a repeated callback for the same ad does nothing.
            AdConstants.sawRewardedAd = false;

			if (GameConstants.PinUpButtonClick)
			{

				ControlsScript.Share1.PinUp();
				PinUpDialogListener.Share.GlobalClose();

				GameConstants.PinUpButtonClick = false;
				GenericSingletonClass<AnalyticsManager>.Instance.rewarded_watch(AnalyticsManager.rewardedstate.EXTRA_LIFE, -1, -1);
			}
			else if (GameConstants.LevelUnlockButton)
			{
				Debug.Log("here");
				GameConstants.LevelUnlockButton = false;
				// Buttons are named by level number, so going from 5 to 6 unlocked shows children
				// 0–2 of button "6", hides its child 3 and targets button "7" next.
				GameConstants.setUnlockedItems(GameConstants.getUnlockedItems() + 1);
				GenericSingletonClass<AnalyticsManager>.Instance.rewarded_watch(AnalyticsManager.rewardedstate.UNLOCK_LEVEL, -1, GameConstants.getUnlockedItems());
				GameObject levelSelectionButton = GameObject.Find(GameConstants.getUnlockedItems().ToString());
				levelSelectionButton.transform.GetChild(0).gameObject.SetActive(true);
				levelSelectionButton.transform.GetChild(1).gameObject.SetActive(true);
				levelSelectionButton.transform.GetChild(2).gameObject.SetActive(true);
				levelSelectionButton.transform.GetChild(3).gameObject.SetActive(false);
				int nextIndex = GameConstants.getUnlockedItems() + 1;
				GameObject nextLevel = GameObject.Find(nextIndex.ToString());
				GameObject UnlockButton = GameObject.Find("UnlockImage");
				// After unlocking level 29, nextIndex is 30, so the unlock image is hidden instead
				// of moved.
				if (nextIndex < 30)
				{
					UnlockButton.transform.position = nextLevel.transform.position;
					// Unlocking level 3 makes nextIndex 4, which also unlocks the "tag" item.
					if (nextIndex == 4)
					{
						GameConstants.unlockItem("tag");
						Debug.Log("tag on");
					}
				}
				else
				{
					UnlockButton.SetActive(false);
				}
			}
			else if (GameConstants.CharacterUnlockButton)
			{
				Debug.Log("..............ADD0");
				// A character takes two ads. The first sets TotalAdds plus the button number, and
				// once that key is set the next ad marks level 2 and unlocks the player through
				// the preview menu.
				if (!(GameConstants.isItemUnlocked("TotalAdds" + (PlayerSelectionMenuListener.Share.buttonNumber))) && !(GameConstants.isItemUnlocked2("TotalAdds" + (PlayerSelectionMenuListener.Share.buttonNumber), 2)))
				{
					GameConstants.unlockItem("TotalAdds" + (PlayerSelectionMenuListener.Share.buttonNumber));
					WatchAddAlertDialogEditePlayer.Share.UpdateStatus();
				}

				else if (GameConstants.isItemUnlocked("TotalAdds" + (PlayerSelectionMenuListener.Share.buttonNumber)))
				{
					GameConstants.unlockItem2("TotalAdds" + (PlayerSelectionMenuListener.Share.buttonNumber), 2);
					PlayerPreviewMenuListener.Share.unlockItemThroughAdd();
					WatchAddAlertDialogEditePlayer.Share.UpdateStatus();
					GenericSingletonClass<AnalyticsManager>.Instance.rewarded_watch(AnalyticsManager.rewardedstate.UNLOCK_PLAYER, PlayerSelectionMenuListener.Share.buttonNumber, -1);
				}
				GameConstants.CharacterUnlockButton = false;
			}

			else if (GameConstants.DoubleCoinsButton) {

				// Credits the number shown on the multiplied-coin label, then plays the collection
				// effect.
				GameConstants.updateCoins (GameConstants.getCoins () + int.Parse (DefaultVersusModeAfterBattleScreen.Share.multipleCoinLabel.text));
				DefaultVersusModeAfterBattleScreen.Share.CollectCoinsMultiple ();
				GameConstants.DoubleCoinsButton = false;
			}
            else
            {
                // testCoins keeps a separate running total of the coins granted by this fallback.
                AdConstants.testCoins += 100;
                GameConstants.updateCoins(GameConstants.getCoins() + 100);

                if (GameObject.FindGameObjectWithTag("Header") != null)
                {
                    GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
                }
                AlertDialogManager.descriptionText = "You Got 100 Coins";
                Instantiate(Resources.Load("SubMenus/AlertDialog"));

                if (ControllerScript.isSoundOn())
                {
                    AlertDialogManager.Share.coinSound.SetActive(true);
                }
            }
        }
    }

    void NoRewardedVideo()
    {
                AlertDialogManager.descriptionText = "No Video Available ";
                Instantiate(Resources.Load("SubMenus/AlertDialog"));

        GenericSingletonClass<AnalyticsManager>.Instance.rewarded_watch(AnalyticsManager.rewardedstate.NO_VIDEO, -1, -1);
    }
}

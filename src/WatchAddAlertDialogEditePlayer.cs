/*
 * A dialog for unlocking a character, either by watching rewarded ads or by paying coins. The
 * price comes from GameConstants.itemPrice for the button chosen in PlayerSelectionMenuListener.
 * Both paying and closing destroy the dialog's whole root hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class WatchAddAlertDialogEditePlayer : MonoBehaviour {
	
public Slider TotalAdds;
public Text NumberOfAdds;
public Text price;
public GameObject DisableAdButton;
public static WatchAddAlertDialogEditePlayer Share;

	void Awake() {
		
		Share=this;
	}
	void Start () {
		// buttonNumber is 1-based, so button 3 reads itemPrice[2].
		price.text=GameConstants.itemPrice[PlayerSelectionMenuListener.Share.buttonNumber-1].ToString();
		if(AdConstants.shoudDisplayAds()==false) {

		DisableAdButton.SetActive(false);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Logs a rewarded-ad event and sets CharacterUnlockButton. If a UI-tagged object exists, it
	/// sets the ad state to OnRewarded and calls ChangeState on its AdController.
	/// </summary>
	public void UnlockPlayerWithAdds() {
				
		GenericSingletonClass<AnalyticsManager>.Instance.rewarded_watch(AnalyticsManager.rewardedstate.UNLOCK_PLAYER ,-1 ,-1 );
		GameConstants.CharacterUnlockButton=true;
		GameObject ui=GameObject.FindGameObjectWithTag("UI");
		if(ui!=null){
			AdConstants.currentState=AdConstants.States.OnRewarded;
			ui.GetComponent<AdController>().ChangeState();
		}

	}
	public void UnlockPlayerWithCoins() {
		// The cost is parsed back from the displayed price text, so that text must stay an integer
		// string.
		if(GameConstants.getCoins()>=int.Parse(price.text)){
		PlayerPreviewMenuListener.Share.UnlockCharacter();
        Destroy(transform.root.gameObject);
		}
		else{
		AlertDialogManager.descriptionText="Not Enough Coins.";
		Instantiate(Resources.Load("SubMenus/AlertDialog"));
		}
		
	}
	
	/// <summary>
	/// Clears CharacterUnlockButton and shows the ad count stored under "TotalAdds" plus the button
	/// number, for example "TotalAdds3".
	/// </summary>
	public void UpdateStatus() {
		GameConstants.CharacterUnlockButton=false;
		TotalAdds.value=GameConstants.getAddNumber("TotalAdds"+PlayerSelectionMenuListener.Share.buttonNumber);
		NumberOfAdds.text=GameConstants.getAddNumber("TotalAdds"+PlayerSelectionMenuListener.Share.buttonNumber).ToString();
	}
	public void Closed() {
		Destroy(transform.root.gameObject);
	}

	public void AdsBlock() {
		IAPGameConstants.IAP_NoAds();

 }

}

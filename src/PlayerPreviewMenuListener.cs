/*
 * Previews the character picked in the selection menu and handles buying and upgrading it. Start
 * reads PlayerSelectionMenuListener.Share.buttonNumber and loads the model from Resources/Players.
 * It fills price, owned state and two stat bars from GameConstants, using the button number plus
 * 16 as the stored id. Purchases, ad unlocks and upgrades write through GameConstants, then
 * refresh the header coins and hide child 1 of the matching selection cell. back destroys this
 * menu and re-enables the selection menu that was hidden when the preview opened.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Stores;

public class PlayerPreviewMenuListener : MonoBehaviour
{

	private GameObject Player;
	public GameObject PlayerPosition;
	public Text price;
	public GameObject buybutton, updatePanel;
	public Image ownPower;
	public Image ownGauge;

	public static PlayerPreviewMenuListener Share;

	int playerNumber;

	// Use this for initialization
	void Awake()
	{
		Share = this;
		// Needs HeaderMenuListener.Share to be set before this Awake runs, because it hides the
		// header's Stage while the preview is open.
		HeaderMenuListener.Share.Stage.SetActive(false);

	}
	void Start()
	{
		playerNumber = PlayerSelectionMenuListener.Share.buttonNumber;
		Player = Instantiate(Resources.Load("Players/" + playerNumber)) as GameObject;
		Player.transform.parent = PlayerPosition.transform;
		Player.transform.localPosition = new Vector3(0, 0, 0);
		Player.transform.localScale = new Vector3(1, 1, 1);

		Animator anim = Player.GetComponent<Animator>();
		anim.runtimeAnimatorController = Resources.Load("Players/Karatte") as RuntimeAnimatorController;
		// Button 1 gets blend value 0, and the same minus-one offset indexes itemPrice below.
		anim.SetFloat("Blend", playerNumber - 1);
		anim.Play("PlayAction");
		Player.transform.localRotation = Quaternion.Euler(0, 180, 0);
		price.text = "" + GameConstants.itemPrice[playerNumber - 1];
		Debug.Log("Player" + (playerNumber + 16));
		// For button 3 this checks the key "Player19".
		if (GameConstants.isItemUnlocked("Player" + (playerNumber + 16)))
		{
			buybutton.SetActive(false);
			updatePanel.SetActive(true);
		}
		// Health fills against 1750 and stamina against 70, so 875 health shows a half bar.
		ownPower.fillAmount = ((float) GameConstants.getHealth(playerNumber + 16) / 1750);
		ownGauge.fillAmount = ((float) GameConstants.getStamina(playerNumber + 16) / 70);
	}

	// Update is called once per frame
	void Update()
	{

	}
	public void back()
	{

		Destroy(transform.root.gameObject);
		PlayerSelectionMenuListener.Share.transform.root.gameObject.SetActive(true);
	}
	public void buy()
	{
		Instantiate(Resources.Load("SubMenus/UnlockCharacterDialog"));
	}
	public void UnlockCharacter()
	{
		Debug.Log("Player" + (PlayerSelectionMenuListener.Share.buttonNumber + 16));
		GameConstants.unlockItem("Player" + (PlayerSelectionMenuListener.Share.buttonNumber + 16));
		buybutton.SetActive(false);
		updatePanel.SetActive(true);
		// The price is parsed back from the label set in Start, so the amount charged equals
		// itemPrice[playerNumber - 1].
		GameConstants.updateCoins(GameConstants.getCoins() - int.Parse(price.text));
		HeaderMenuListener.Share.updateCoins();
		// Child 1 is the same cell child that PlayerSelectionMenuListener.Start hides for unlocked
		// players.
		PlayerSelectionMenuListener.Share.SelectCells[PlayerSelectionMenuListener.Share.buttonNumber - 1].transform.GetChild(1).gameObject.SetActive(false);
	}
	/// <summary>
	/// Does the same unlock as UnlockCharacter but charges no coins, and is called from the
	/// rewarded-ad callback.
	/// </summary>
	public void unlockItemThroughAdd()
	{
		GameConstants.unlockItem("Player" + (PlayerSelectionMenuListener.Share.buttonNumber + 16));
		buybutton.SetActive(false);
		updatePanel.SetActive(true);
		PlayerSelectionMenuListener.Share.SelectCells[PlayerSelectionMenuListener.Share.buttonNumber - 1].transform.GetChild(1).gameObject.SetActive(false);
	}
	public void addPower()
	{
		Debug.Log("Life:" + (GameConstants.getHealth(playerNumber + 16)));
		// Each purchase costs 50 coins and adds 100 health, so from 1650 one purchase fills the
		// bar and further presses do nothing.
		if (ownPower.fillAmount < 1) 
		{
			if (GameConstants.getCoins() >= 50)
			{

				GameConstants.setHealth(playerNumber + 16, GameConstants.getHealth(playerNumber + 16) + 100);
				ownPower.fillAmount = ((float) GameConstants.getHealth(playerNumber + 16) / 1750);
				GameConstants.updateCoins(GameConstants.getCoins() - 50);
				GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
			}
			else
			{
				Instantiate(Resources.Load("SubMenus/CoinsAlertDialog"));
				// The dialog gets the shortfall, so holding 20 coins gives 30 required.
				CoinsAlertDialog.requiredCoins = 50 - GameConstants.getCoins();
			}
		}
	}
	public void addStamina()
	{
		Debug.Log("Life:" + GameConstants.playerLife + " Coins:" + GameConstants.getCoins());
		if (ownGauge.fillAmount < 1) 
		{
			if (GameConstants.getCoins() >= 50)
			{

				// Each purchase adds 10 stamina against the cap of 70, so seven purchases fill an
				// empty bar.
				GameConstants.setStamina(playerNumber + 16, GameConstants.getStamina(playerNumber + 16) + 10);
				ownGauge.fillAmount = ((float) GameConstants.getStamina(playerNumber + 16) / 70);
				GameConstants.updateCoins(GameConstants.getCoins() - 50);
				GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
			}
			else
			{
				Instantiate(Resources.Load("SubMenus/CoinsAlertDialog"));
				CoinsAlertDialog.requiredCoins = 50 - GameConstants.getCoins();
			}
		}
	}
}

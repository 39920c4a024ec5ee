/*
 * Runs the character selection menu with 14 selectable cells and two final slots. Start hides the
 * banner ad when configured and hides child 1 of every unlocked player's cell. It seeds
 * DragAndDropPlayer.previousCell from the saved players and either swaps them into the slots or,
 * on first play, moves the cells under the tutorial image. Clicking a cell stores buttonNumber and
 * opens the preview menu, which reads it through Share. Done saves the slot items' names as player
 * ids.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class PlayerSelectionMenuListener : MonoBehaviour
{

	public GameObject[] SelectCells;
	public GameObject[] finalCells;
	public GameObject[] locks;
	public GameObject DoneButton;
	public GameObject backButton;
	public GameObject TutorialImage;
	public GameObject unlockAllBtn;
	public static PlayerSelectionMenuListener Share;
	public int buttonNumber;
	/// <summary>
	/// Step size in horizontal normalized position, where 0 is the left end and 1 is the right end.
	/// </summary>
	private float ScrolValue = 0.1f;
	public ScrollRect scrolRect;

	void Awake()
	{
		Share = this;
	}
	// Use this for initialization
	void Start()
	{

		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		if (AdConstants.shouldBannerShowInMatch == 1 && ui != null)
		{
			ui.GetComponent<AdController>().HideBannerAd();
		}


		if (GameConstants.AllPlayersUnlocked() == 1)
		{
			unlockAllBtn.SetActive(false);
		}
		GameConstants.unlockLimitedItems();
		// Cell i uses the key "Player" + (i + 17), so cell 0 is Player17, matching buttonNumber +
		// 16 for a button named "1".
		for (int i = 0; i < 14; i++)
		{
			if (GameConstants.isItemUnlocked("Player" + (i + 17)))
			{
				SelectCells[i].transform.GetChild(1).gameObject.SetActive(false);
			}
		}
		for (int j = 0; j < 2; j++)
		{
			finalCells[j].transform.GetChild(0).gameObject.SetActive(true);
		}
		// Saved player ids start at 17, so id 17 maps to cell 0.
		DragAndDropPlayer.previousCell[0] = SelectCells[GameConstants.getCurrentPlayer() - 17].GetComponent<DragAndDropPlayerCell>();
		DragAndDropPlayer.previousCell[1] = SelectCells[GameConstants.getCurrentPlayer2() - 17].GetComponent<DragAndDropPlayerCell>();

		if (PlayerPrefs.GetInt("FirstPlay") == 1)
		{
		}
		else
		{
			SelectCells[0].GetComponent<DragAndDropPlayerCell>().SwapItems(finalCells[0].GetComponent<DragAndDropPlayerCell>(), SelectCells[GameConstants.getCurrentPlayer() - 17].GetComponent<DragAndDropPlayerCell>());
			SelectCells[1].GetComponent<DragAndDropPlayerCell>().SwapItems(finalCells[1].GetComponent<DragAndDropPlayerCell>(), SelectCells[GameConstants.getCurrentPlayer2() - 17].GetComponent<DragAndDropPlayerCell>());
			DoneButton.gameObject.SetActive(true);
			backButton.gameObject.SetActive(true);
		}
		// The first block skips when FirstPlay is 1, so only one of the two setups runs each time
		// the menu opens.
		if (PlayerPrefs.GetInt("FirstPlay") == 1)
		{
			TutorialImage.gameObject.SetActive(true);
			SelectCells[0].transform.SetParent(TutorialImage.transform);
			SelectCells[1].transform.SetParent(TutorialImage.transform);
			finalCells[0].transform.SetParent(TutorialImage.transform);
			finalCells[1].transform.SetParent(TutorialImage.transform);
			// Sibling indexes 0 to 3 fix the draw order of the four moved objects under the
			// tutorial image.
			SelectCells[0].transform.SetSiblingIndex(0);
			SelectCells[1].transform.SetSiblingIndex(1);
			finalCells[0].transform.SetSiblingIndex(2);
			finalCells[1].transform.SetSiblingIndex(3);
			finalCells[0].transform.GetChild(0).gameObject.SetActive(false);
			finalCells[1].transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update()
	{

	}
	public void RightScrollClicked()
	{
		// At 60 fps the step is 0.1 + 0.0167 / 2, or about 0.108.
		scrolRect.horizontalNormalizedPosition += ScrolValue + (Time.deltaTime / 2);
	}
	public void LeftScrollClicked()
	{
		scrolRect.horizontalNormalizedPosition -= ScrolValue + (Time.deltaTime / 2);
	}
	public void PlayerCellClicked(GameObject buttonClicked)
	{

		// Cells are named by their number, and a non-numeric name makes int.Parse throw.
		buttonNumber = int.Parse(buttonClicked.name);
		Debug.Log("Button Clicked: " + buttonNumber);
		Instantiate(Resources.Load("Menus/PlayerPreviewMenu"));
		// The menu is hidden rather than destroyed so PlayerPreviewMenuListener.back can turn it
		// back on.
		transform.root.gameObject.SetActive(false);
	}
	public void DoneButtonClicked()
	{
		// Child 2 of a slot is the placed item named by its button number, so "1" is saved as id
		// 17.
		GameConstants.saveCurrentPlayer(int.Parse(finalCells[0].transform.GetChild(2).name) + 16);
		GameConstants.saveCurrentPlayer2(int.Parse(finalCells[1].transform.GetChild(2).name) + 16);
		Instantiate(Resources.Load("Menus/MainMenu"));
		// The avatar is refreshed only after both ids are saved.
		HeaderMenuListener.Share.ChangeAvatar();
		Destroy(transform.root.gameObject);
	}
	public void back()
	{

		Instantiate(Resources.Load("Menus/MainMenu"));
		Destroy(transform.root.gameObject);
	}
	public void ButtonSound(AudioClip ButtonSound)
	{
		BackgroundMusicController.instance.playButtonSound(ButtonSound);
	}

	public void UnlockAllPlayersButtonByinApp()
	{
		IAPGameConstants.IAP_UnlockCharacters();
	}

	public void UnlockAllPlayersButton()
	{
		for (int i = 0; i < SelectCells.Length; i++)
		{
			if (GameConstants.isItemUnlocked("Player" + (i + 18)))
			{
				locks[i].gameObject.SetActive(false);
			}
		}
		GameConstants.SetAllPlayersUnlocked();
		unlockAllBtn.SetActive(false);
	}
}

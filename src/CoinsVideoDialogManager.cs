/*
 * Runs a dialog whose text and close button come from static fields set before the dialog is
 * created, since Awake reads them only once. The confirm buttons raise the static
 * CoinsVideoDialogConfirmButtonClicked event and then destroy the dialog's root object, while the
 * close button clears all subscribers instead. The video button also puts the AdController on the
 * UI-tagged object into the rewarded state.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsVideoDialogManager : MonoBehaviour
{
    public static string coinText;
    public static string descriptionText = null;
    public static bool enableCloseButton;
  
    public Text descriptionLabel;
    public GameObject closeButton;
   
    public GameObject alertBoxBody;
    public GameObject coinSound;

    //Delegates
    public delegate void OnClickEvent();
    public static event OnClickEvent CoinsVideoDialogConfirmButtonClicked;


    public static CoinsVideoDialogManager Share;
    public static bool shouldShowCoinWidget = false;

    void Awake()
    {
        Share = this;
        
        if (!enableCloseButton)
        {
            Destroy(closeButton);
        }

        if (descriptionText != null)
        {
            descriptionLabel.text = descriptionText;
        }
    }


    public void closeButtonClicked()
    {
        // Assigning null drops every subscriber, so the next dialog starts with no confirm
        // handlers.
        CoinsVideoDialogConfirmButtonClicked = null;
        Destroy(transform.root.gameObject);
    }


    public void okButtonClicked()
    {
        Debug.Log("ok button taped on alertbox");
        if (CoinsVideoDialogConfirmButtonClicked != null)
        {
            CoinsVideoDialogConfirmButtonClicked();
        }

        Destroy(transform.root.gameObject);
    }

    public void WatchVideoAdsClicked()
    {


        Debug.Log("ok button taped on alertbox");
        if (CoinsVideoDialogConfirmButtonClicked != null)
        {
            CoinsVideoDialogConfirmButtonClicked();
        }

        Destroy(transform.root.gameObject);

		// Destroy takes effect at the end of the frame, so this lookup still runs after it.
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		if (ui != null) {

			AdConstants.currentState = AdConstants.States.OnRewarded;
			ui.GetComponent<AdController>().ChangeState();

		}
    }
}

/*
 * Runs a pop-up message box. Callers set the static text and close-button flag before creating it,
 * and Awake copies them in and bounces the box open from zero scale. Both buttons destroy the
 * dialog's whole root object; OK raises the static confirm event, while close clears its
 * subscribers so none fire.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertDialogManager : MonoBehaviour {
    
	public Text descriptionLabel;
    public GameObject closeButton;
    public GameObject alertBoxBody;
    public static string coinText;
    public static string descriptionText = null;

    public GameObject coinSound;

    public static event OnClickEvent AlertDialogConfirmButtonClicked;
    public static AlertDialogManager Share; 

    public delegate void OnClickEvent();


	// Use this for initialization
	void Awake ()
	{
        Share = this;
        if (!enableCloseButton)
        {
			Destroy (closeButton);
        }
		descriptionLabel.text = descriptionText;
        // Ignoring time scale lets the bounce play even while the game is paused.
        iTween.ScaleFrom(alertBoxBody, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.6f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
	}
    

	public static bool enableCloseButton;
    public static bool shouldShowCoinWidget;
    public void closeButtonClicked()
   {
        AlertDialogConfirmButtonClicked = null;
        Destroy(transform.root.gameObject);

 	}
	
	public void okButtonClicked()
	{
        Debug.Log("ok button taped on alertbox");
        if (AlertDialogConfirmButtonClicked != null)
        {
            AlertDialogConfirmButtonClicked();
        }

        Destroy(transform.root.gameObject);
	}
	
}

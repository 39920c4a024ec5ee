/*
 * Shows the pin-up prompt during a match. Start freezes time and clears
 * GameConstants.PinUpButtonClick, and Update closes the prompt once the fill image runs empty.
 * StandUp sets the click and check flags and switches the AdController to its rewarded state,
 * after which Close does nothing. Otherwise Close and CloseButton call
 * ControlsScript.Share1.DontPinUp and destroy the dialog root, while GlobalClose only destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinUpDialogListener : MonoBehaviour
{

    GameObject Player1, Player2;
    public GameObject fillImg;
    public static PinUpDialogListener Share;

    private void Awake()
    {
        Share = this;
    }
    // Use this for initialization
    void Start()
    {
        // Freezes gameplay until ControlsScript's PinUp or DontPinUp ends the prompt and resumes it.
        Time.timeScale = 0;
        Player1 = GameObject.Find("Player1");
        GameConstants.PinUpButtonClick = false;

    }
    private void Update()
    {
        // Update still runs while timeScale is 0, so this check fires every frame; after StandUp,
        // Close returns without acting.
        if (fillImg.GetComponent<Image>().fillAmount <= 0)
        {
            Close();
        }
    }

    public void StandUp()
    {
        AdConstants.currentState = AdConstants.States.OnRewarded;
        GameConstants.PinUpButtonClick = true;
        GameConstants.PinUpCheck = true;
        GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();

    }
   
    public void Close()
    {
        if (!GameConstants.PinUpButtonClick)
        {
            ControlsScript.Share1.DontPinUp();
            if (transform.root.gameObject != null)
            {
                Destroy(transform.root.gameObject);
            }
        }
    }

    public void GlobalClose(){
        if (transform.root.gameObject != null)
        {
            Destroy(transform.root.gameObject);
        }
    }
    public void CloseButton()
    {
        if (transform.root.gameObject != null)
        {
            ControlsScript.Share1.DontPinUp();
            Destroy(transform.root.gameObject);

        }
    }
}

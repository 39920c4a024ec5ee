/*
 * Shows blood overlays when either player is hit, plus a low-health overlay, through one instance
 * exposed by the static instance property. A hit waits 0.2 seconds, activates its overlay, and
 * fades it to alpha 0.5 over 0.7 seconds; when that fade ends, the overlay is faded to 0 and
 * hidden. The low-health overlay is only switched on or off.
 */
using UnityEngine;

public class InGameEffectsMenuManager : MonoBehaviour
{
    static InGameEffectsMenuManager mInstance = null;
    public static InGameEffectsMenuManager instance
    {
        get { return mInstance; }
    }

    public GameObject ownPlayerBlood;
    public GameObject opponentPlayerBlood;

    public GameObject ownPlayerLowPowerBlood;

	public void Awake ()
	{
	
		// The first instance to wake becomes the singleton; any later one destroys its whole
		// GameObject, so instance keeps pointing at the first.
		if (mInstance == null) {
            mInstance = this;
		} else {
			Debug.Log("DESTROY");
			Destroy(gameObject);
		}

    }

  
	// Use this for initialization
	void Start () {

		}

    //ownPlayerBlood

    public void displayOwnPlayerBoold() {
        Invoke("showOwnPlayerBoold", 0.2f);
    }

    void showOwnPlayerBoold() {
        ownPlayerBlood.SetActive(true);

        // iTween calls the hide method by its name string on this GameObject when the fade
        // finishes, so renaming hideOwnPlayerBoold would stop the overlay from hiding.
        iTween.FadeTo(ownPlayerBlood, iTween.Hash("alpha", 0.5f, "Time", 0.7f, "oncompletetarget", this.gameObject, "oncomplete", "hideOwnPlayerBoold"));
    }

    void hideOwnPlayerBoold() {
        iTween.FadeTo(ownPlayerBlood, iTween.Hash("alpha", 0, "Time", 0f));
        ownPlayerBlood.SetActive(false);

    }


    //Opponent Player
    public void displayOpponentPlayerBoold()
    {
        Invoke("showOpponentPlayerBoold", 0.2f);
    }

    void showOpponentPlayerBoold()
    {
        opponentPlayerBlood.SetActive(true);

        iTween.FadeTo(opponentPlayerBlood, iTween.Hash("alpha", 0.5f, "Time", 0.7f, "oncompletetarget", this.gameObject, "oncomplete", "hideOpponentPlayerBoold"));
    }

    void hideOpponentPlayerBoold()
    {
        iTween.FadeTo(opponentPlayerBlood, iTween.Hash("alpha", 0, "Time", 0f));
        opponentPlayerBlood.SetActive(false);

    }

    //On low health
    public void displayOwnLowPowerSprite() {
        ownPlayerLowPowerBlood.SetActive(true);
    }


    public void hideOwnLowPowerSprite() {
        ownPlayerLowPowerBlood.SetActive(false);
    }

}

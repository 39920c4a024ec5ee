/*
 * Sets the knockout result buttons from the bridge's winner name and enemy index, and routes
 * next-level and quit clicks back to the bridge.
 */
using UnityEngine;

 public class KnockoutManager : MonoBehaviour {
	public GameObject resumeBtn, quitBtn, nextLevelBtn ;
	 // Use this for initialization
	void Start () {
		// A loss hides only next level; a win shows next level and hides quit, unless enemyIndex
		// is 4, where quit is shown instead.
		if (UFEBridgeScript.instance.winnerName != GameConstants.getPlayerName()) {
			nextLevelBtn.SetActive(false);
		}
		else if(UFEBridgeScript.instance.enemyIndex != 4)
		{
			nextLevelBtn.SetActive(true);
			quitBtn.SetActive(false);
		}
		else 
		{
			nextLevelBtn.SetActive(false);
			quitBtn.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update () {
	   
	}
	public void restartBtnClicked(){
	}
	public void playNextLevelBtnClicked(){
		UFEBridgeScript.instance.enemyIndex = UFEGameConstants.getKnockoutMatchNumber();
		UFEBridgeScript.instance.GoToKnockoutModeScreen();
	}
	public void quitBtnClicked(){

		UFEBridgeScript.instance.mainMenuCalled();
		Destroy(this.transform.root.gameObject);

	}

	

}

/*
 * Runs the in-fight tutorial as a step machine driven by the string ButtonName. Start decides
 * whether to run INIT or shut the tutorial down. Update then checks, each frame and per map level,
 * whether the current step's condition holds (joystick directions, the opponent stunned, the
 * player blocking, the gauge at half) and starts the coroutine for that step. Each coroutine shows
 * or hides hint texts, arrows and button highlights, and then moves ButtonName to the next step.
 * finishCounter and comboCounter work as 0/1 latches so the finishing and gauge coroutines start
 * only once. ActiveFalse ends the tutorial by restoring the buttons and deactivating this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour {
	
	public GameObject Opponent;
	public GameObject Player;
	public GameObject Block;
	public GameObject StaminaMsgBg;
	public float timeOfFirstButton;
	public float CurrentGauge;
	public bool firstButtonPressed;
	public bool reset;
	public bool BlockEnable;
	public GameObject CFButtons;
	public GameObject ObjectComboBtn;
	public GameObject[] ComboButtons;
	public GameObject joystick;
	public GameObject[] BasicButtons;
	/// <summary>
	/// Set in Awake to the latest instance, so other scripts can reach this manager.
	/// </summary>
	public static TutorialManager Share;
	public Image arrowUp;
	public Image arrowDown;
	public Image arrowLeft;
	public Image arrowRight;
	public Image blockArrow;
	public Image staminaArrow;
	public string ButtonName;
	public Text[] TutorialButtonText;
	private bool  ObjectTxtOn=true;

	void Awake(){
		Share=this;
	}

	void Start () {

		// The tag button is looked up once and cached in the shared GameConstants field.
		if(GameConstants.TagButton==null){
			GameConstants.TagButton=GameObject.FindGameObjectWithTag("TagBtn");
		}
		// The tag button's first child is shown only when the "tag" item is unlocked.
		if(!GameConstants.isItemUnlocked("tag")) {
			GameConstants.TagButton.transform.GetChild(0).gameObject.SetActive(false);
		}
		else{
			GameConstants.TagButton.transform.GetChild(0).gameObject.SetActive(true);
		}
		// Hides text indices 0 through 10, so TutorialButtonText needs at least 11 entries.
		for(int i = 0; i < 11; i++) {
			TutorialButtonText[i].enabled = false;
		}
		blockArrow.enabled=false;
		staminaArrow.enabled=false;
		arrowRight.enabled=false;
		arrowLeft.enabled=false;
		arrowUp.enabled=false;
		arrowDown.enabled=false;
		// The steps run only on map level 1, with the tutorial on, in map mode, for current player
		// 17 or 18. Any other case starts ActiveFalse by name instead.
		if(GameConstants.MapLevelNo==1 && GameConstants.tutorialOn && UFE.gameMode==GameMode.MapMode
			&& (GameConstants.getCurrentPlayer()==17 || GameConstants.getCurrentPlayer()==18)) {
			StartCoroutine("INIT");	
		}
		else{
			StartCoroutine("ActiveFalse");	
		}	
		// "joystick" is the first step of the level-1 sequence.
		ButtonName="joystick";
		
	}

	void Update () {
		
			
		// Level-3 step: once the player's current move name starts with DashBackTag or TagStart
		// while the step is TagPress, the finishing coroutine starts.
		if(GameConstants.MapLevelNo==3 && (GameConstants.getCurrentPlayer()-16) < 3){
			if(ButtonName=="TagPress" && Player!=null && Player.transform.GetComponent<ControlsScript>().currentMove!=null){


				if ((Player.transform.GetComponent<ControlsScript>().currentMove.name.StartsWith("DashBackTag") || Player.transform.GetComponent<ControlsScript>().currentMove.name.StartsWith("TagStart"))) {

					StartCoroutine("FinishOpponent");
				}
			}

		}

		if(GameConstants.MapLevelNo==2 && (GameConstants.getCurrentPlayer()-16) < 3) {
			// The one-shot flag ObjectTxtOn is cleared right after the start, so the object-combo
			// hint appears once, when player 1's gauge fill first reaches 0.5.
			if (DefaultBattleGUI.Share.player1GUI.gaugeMeter.fillAmount >= 0.5f && ObjectTxtOn)
			{
				StartCoroutine("ObjectCombo");
				Debug.Log("ObjectTxtOn" + ObjectTxtOn);
				ObjectTxtOn = false;

			}

			
			// ComboGauge sets comboCounter to 1 at once. Together with the finishCounter check,
			// this keeps the gauge step from restarting while the opponent stays stunned or
			// blocking.
			if(ButtonName=="ObjectComboPress" && Opponent!=null) {
				
				if(comboCounter==0){
					if(Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Stunned ||
						Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Blocking)
						{
						if(finishCounter == 0) {
							StartCoroutine("ComboGauge");
						}
					}
				}
			}
			// FinishOpponent sets finishCounter to 1 before its first wait, and that closes this
			// branch for later frames.
			if(ButtonName=="ComboPress" && Opponent!=null) {

				if(Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Stunned ||
					Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Blocking)
					{
					if(finishCounter == 0) {
						StartCoroutine("FinishOpponent");
					}
				}
			}

		}

		if(GameConstants.MapLevelNo==1 && (GameConstants.getCurrentPlayer()-16) < 3){
              
	 	   // Each arrow hides only when its axis reads exactly 1 or -1 in that direction. All four
	 	   // directions must be pushed before the step can move on.
	 	   if (ControlFreak2.CF2Input.GetAxis("P1KeyboardHorizontal") == 1)
	 	   {
			  arrowRight.enabled=false;
			}
			 
	      if (ControlFreak2.CF2Input.GetAxis("P1KeyboardHorizontal") == -1)
	      {
			  arrowLeft.enabled=false;
			}
	 	  
	 	  if (ControlFreak2.CF2Input.GetAxis("P1KeyboardVertical") == 1)
	 	  {
			  arrowUp.enabled=false;
			}
			
		  if (ControlFreak2.CF2Input.GetAxis("P1KeyboardVertical") == -1)
		  {
			  arrowDown.enabled=false;
		  }
           
	 	   // Once all four arrows are hidden, the step moves from "joystick" to the name of
	 	   // BasicButtons[1], and the joystick hint (text 0) is hidden.
	 	   if(arrowUp.enabled == false && arrowDown.enabled == false && arrowLeft.enabled == false && arrowRight.enabled == false) {
	 		   if(ButtonName=="joystick") {
				   if(BasicButtons[1] != null) {
					   ButtonName = BasicButtons[1].name;
				   }
				   TutorialButtonText[0].enabled=false;

			   }

				

	   }

	 	  // Button1 switches the step to "Double1" only after a 1-second wait.
	 	  if (ButtonName != null && BasicButtons[1] != null && ButtonName==BasicButtons[1].name){
	 		  StartCoroutine("Button1");
	 		   }

		  if(Opponent != null) {
              
           // Double1 waits for the opponent to be stunned, and then ButtonDouble1 moves the step
           // on to BasicButtons[2]'s name.
           if(ButtonName=="Double1"){
			   if(Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Stunned){
		    StartCoroutine("ButtonDouble1");
				}
	 		 }

	 		 	 
			 // Steps for buttons 2 to 4 each wait for a stunned opponent, then start the matching
			 // coroutine. That coroutine highlights the next button and advances the step after a
			 // delay. Button4 leads to "Block".
			 if(ButtonName==BasicButtons[2].name) {
				 if(Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Stunned){
				  StartCoroutine("Button2");
				}
			 }

	 		 if(ButtonName==BasicButtons[3].name){
				 if(Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Stunned){
				 StartCoroutine("Button3");
				}
			}
	 		 	 
			 if(ButtonName==BasicButtons[4].name){
				 if(Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Stunned){
				 StartCoroutine("Button4");
				}
			 }

		  }

	 		 // BlockEnable stays false until BlockedOpponent sets it after its 1-second wait.
	 		 if(ButtonName=="Block" && BlockEnable==false){
				if(Opponent.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Stunned){
				StartCoroutine("BlockedOpponent");
				}
			}
	 		// The final level-1 step fires when the player is blocking and finishCounter is still
	 		// 0.
	 		if (ButtonName=="Finish" && Player!=null ){
				if(Player.transform.GetComponent<ControlsScript>().currentSubState == SubStates.Blocking && finishCounter == 0) {
	 		  	StartCoroutine("FinishOpponent");
				}
	 		}
		}
	}
	
	public IEnumerator Button1(){

		yield return new WaitForSeconds(1f);
		BasicButtons[1].transform.GetChild(0).gameObject.SetActive(true);
		TutorialButtonText[1].enabled=true;
		ButtonName="Double1";		
	}

	public IEnumerator ButtonDouble1(){

		yield return new WaitForSeconds(0);
		ButtonName=BasicButtons[2].name;	
	}

	/// <summary>
	/// The button 2 to 4 coroutines share one pattern. Each shows its own highlight and text,
	/// resets the previous button's scale to 1 and hides that button's highlight and text, then
	/// waits and advances the step.
	/// </summary>
	public IEnumerator Button2(){
		BasicButtons[2].transform.GetChild(0).gameObject.SetActive(true);
		TutorialButtonText[2].enabled=true;
		BasicButtons[1].transform.localScale=new Vector3(1f,1f,1f);
		BasicButtons[1].transform.GetChild(0).gameObject.SetActive(false);
		TutorialButtonText[1].enabled=false;
		yield return new WaitForSeconds(1f);
		ButtonName=BasicButtons[3].name;
		}

	public IEnumerator Button3(){
		BasicButtons[3].transform.GetChild(0).gameObject.SetActive(true);
		TutorialButtonText[3].enabled=true;
		BasicButtons[2].transform.localScale=new Vector3(1f,1f,1f);
				BasicButtons[2].transform.GetChild(0).gameObject.SetActive(false);
		TutorialButtonText[2].enabled=false;
		yield return new WaitForSeconds(1f);
		ButtonName=BasicButtons[4].name;
	}

	public IEnumerator Button4(){
		BasicButtons[4].transform.GetChild(0).gameObject.SetActive(true);
		TutorialButtonText[4].enabled=true;
		BasicButtons[3].transform.localScale=new Vector3(1f,1f,1f);
				BasicButtons[3].transform.GetChild(0).gameObject.SetActive(false);
				TutorialButtonText[3].enabled=false;

		yield return new WaitForSeconds(1.5f);
		ButtonName="Block";
		}
	
	/// <summary>
	/// After 1 second, moves the step to "Finish" and hands player 2 back through OpponentStart. It
	/// also shows the block hint and arrow, and re-enables the highlights on buttons 1 to 4 with
	/// their texts hidden.
	/// </summary>
	public IEnumerator BlockedOpponent(){

		yield return new WaitForSeconds(1f);
		ButtonName="Finish";
		StartCoroutine("OpponentStart");
		TutorialButtonText[5].enabled=true;
		Block.transform.GetChild(0).gameObject.SetActive(true);
		blockArrow.enabled=true;
		
		BlockEnable=true;
		
		yield return new WaitForSeconds(0f);
		BasicButtons[1].transform.localScale=new Vector3(1f,1f,1f);
		BasicButtons[1].transform.GetChild(0).gameObject.SetActive(true);
		TutorialButtonText[1].enabled=false;
		BasicButtons[2].transform.localScale=new Vector3(1f,1f,1f);
		BasicButtons[2].transform.GetChild(0).gameObject.SetActive(true);
		TutorialButtonText[2].enabled=false;
		BasicButtons[3].transform.localScale=new Vector3(1f,1f,1f);
		BasicButtons[3].transform.GetChild(0).gameObject.SetActive(true);
		TutorialButtonText[3].enabled=false;
		BasicButtons[4].transform.localScale=new Vector3(1f,1f,1f);
		BasicButtons[4].transform.GetChild(0).gameObject.SetActive(true);
		TutorialButtonText[4].enabled=false;

		}

	/// <summary>
	/// Ends a tutorial run. Level 3 also switches tutorialOn off. finishCounter is set before the
	/// first wait so Update cannot restart this coroutine. The total delay before ActiveFalse is
	/// 0.5+1+2 = 3.5 s on level 1, 1+1+1+2 = 5 s on level 2, and 1+1+2 = 4 s on level 3.
	/// </summary>
	public IEnumerator FinishOpponent(){
		
		if(GameConstants.MapLevelNo==3){
	     GameConstants.tutorialOn=false;
		}

		TutorialButtonText[5].enabled=false;
		TutorialButtonText[6].enabled=false;
		TutorialButtonText[7].enabled=false;
		TutorialButtonText[9].enabled=false;
		TutorialButtonText[10].enabled=false;
		blockArrow.enabled=false;
		finishCounter=1;

	    if(GameConstants.MapLevelNo==1){
		yield return new WaitForSeconds(0.5f);
		}
		else{
		yield return new WaitForSeconds(1f);
		}
        
		TutorialButtonText[8].enabled = true;
		BlockEnable=true;
		
		BasicButtons[1].transform.GetChild(0).gameObject.SetActive(true);
		BasicButtons[2].transform.GetChild(0).gameObject.SetActive(true);
		BasicButtons[3].transform.GetChild(0).gameObject.SetActive(true);
		BasicButtons[4].transform.GetChild(0).gameObject.SetActive(true);

		yield return new WaitForSeconds(1f);
		if(GameConstants.MapLevelNo==2){
		   yield return new WaitForSeconds(1f);	
			// On level 2, hides the combo buttons whose child indices come from
			// getunlockComboSelect for comboSeqNo-1 and comboSeqNo. It then zeroes the combo
			// slider and player 1's gauge points, and restarts player 2's CPU.
			CFButtons.transform.GetChild(GameConstants.getunlockComboSelect(GameConstants.comboSeqNo-1)).gameObject.SetActive(false);
			CFButtons.transform.GetChild(GameConstants.getunlockComboSelect(GameConstants.comboSeqNo)).gameObject.SetActive(false);
			ComboManager.Share.ComboSlider.value=0;
			UFE.config.player1Character.currentGaugePoints=0;
			StartCoroutine("OpponentStart");
		}

			yield return new WaitForSeconds(2f);
        TutorialButtonText[8].enabled=false;
	    // ActiveFalse deactivates this GameObject, which stops Update and every coroutine running
	    // on it.
	    ActiveFalse();
	}

	/// <summary>
	/// Shows text 9, hides the four button highlights and sets the "TagPress" step that Update's
	/// level-3 branch waits on.
	/// </summary>
	public IEnumerator TagBtnHighlight(){
		
		TutorialButtonText[9].enabled=true;

		BasicButtons[1].transform.GetChild(0).gameObject.SetActive(false);
		BasicButtons[2].transform.GetChild(0).gameObject.SetActive(false);
		BasicButtons[3].transform.GetChild(0).gameObject.SetActive(false);
		BasicButtons[4].transform.GetChild(0).gameObject.SetActive(false);
		
		ButtonName="TagPress";


		yield return new WaitForSeconds(1f);
	}
	public IEnumerator ObjectCombo(){		
		TutorialButtonText[10].enabled=true;
		
		ButtonName="ObjectComboPress";

		BasicButtons[1].transform.GetChild(0).gameObject.SetActive(false);
		BasicButtons[2].transform.GetChild(0).gameObject.SetActive(false);
		BasicButtons[3].transform.GetChild(0).gameObject.SetActive(false);
		BasicButtons[4].transform.GetChild(0).gameObject.SetActive(false);
		yield return new WaitForSeconds(1f);
		// The child index here is getunlockComboSelect(comboSeqNo) minus one.
		CFButtons.transform.GetChild(GameConstants.getunlockComboSelect(GameConstants.comboSeqNo)-1).gameObject.SetActive(false);
		Debug.Log("hide combo button here" + (GameConstants.getunlockComboSelect(GameConstants.comboSeqNo) - 1));
	}
	/// <summary>
	/// Fills the combo slider to 1 and sets player 1's gauge points to 500 after a 1-second wait.
	/// It then shows the stamina hints. After 3 more seconds it moves the step to "ComboPress" with
	/// player 2's CPU set off.
	/// </summary>
	public IEnumerator ComboGauge(){		
		comboCounter=1;
		TutorialButtonText[10].enabled=false;
		ObjectComboBtn=GameObject.FindGameObjectWithTag("ObjectComboBtn");

		yield return new WaitForSeconds(1f);
		

       ComboManager.Share.ComboSlider.value=1;
		UFE.config.player1Character.currentGaugePoints=500;

        ObjectComboBtn.transform.GetChild(0).gameObject.SetActive(false);
		TutorialButtonText[6].enabled=true;
		TutorialButtonText[7].enabled=true;
		staminaArrow.enabled=true;
		
	
		BlockEnable=false;

		yield return new WaitForSeconds(3f);
		TutorialButtonText[6].enabled=false;
		staminaArrow.enabled=false;
		ObjectComboBtn.transform.GetChild(0).gameObject.SetActive(false);
		ButtonName="ComboPress";
		UFE.SetCPU(2,false);
	}

	/// <summary>
	/// Finds the combo, block and Button1 to Button4 objects by tag and shows each one's first
	/// child. It then hides the remaining hints and deactivates this object. BasicButtons must have
	/// at least 5 slots for this.
	/// </summary>
	public void ActiveFalse(){
		
		CFButtons=GameObject.FindGameObjectWithTag("ComboButton");

		Block=GameObject.FindGameObjectWithTag("BlockButton");
		for(int i=1;i<5;i++){		
			BasicButtons[i]=GameObject.FindGameObjectWithTag("Button"+i);
			BasicButtons[i].transform.GetChild(0).gameObject.SetActive(true);
		}	
		Block.transform.GetChild(0).gameObject.SetActive(true);
		TutorialButtonText[4].enabled=false;
		TutorialButtonText[5].enabled=false;
		TutorialButtonText[6].enabled=false;
		TutorialButtonText[7].enabled=false;
		TutorialButtonText[9].enabled=false;
		TutorialButtonText[10].enabled=false;
		staminaArrow.enabled=false;
		this.gameObject.SetActive(false);
	}
	/// <summary>
	/// The tag and name lookups run only after a 0.4-second wait. UFE.SetCPU(2,false) here is later
	/// reversed by OpponentStart.
	/// </summary>
	public IEnumerator INIT(){
		yield return new WaitForSeconds(0.4f);
		CFButtons=GameObject.FindGameObjectWithTag("ComboButton");
		Block=GameObject.FindGameObjectWithTag("BlockButton");
		for(int i=1;i<5;i++){
			
			BasicButtons[i]=GameObject.FindGameObjectWithTag("Button"+i);
			BasicButtons[i].transform.GetChild(0).gameObject.SetActive(true);
		}	
		Opponent=GameObject.Find("Player2");
		Player=GameObject.Find("Player1");
		UFE.PauseTimer();
		UFE.SetCPU(2,false);

		
		// Level-specific setup: levels 2 and 3 hide the block highlight, and level 3 starts
		// straight at the tag step.
		if(GameConstants.MapLevelNo==2){
			GameConstants.TagButton.transform.GetChild(0).gameObject.SetActive(false);
			Block.transform.GetChild(0).gameObject.SetActive(false);
		}

		if(GameConstants.MapLevelNo==3){
			Block.transform.GetChild(0).gameObject.SetActive(false);
			StartCoroutine("TagBtnHighlight");

		}
		
		if(GameConstants.MapLevelNo==1) {
			joystick=GameObject.FindGameObjectWithTag("joystick");
			GameConstants.TagButton.transform.GetChild(0).gameObject.SetActive(false);
			Block.transform.GetChild(0).gameObject.SetActive(false);
			for(int i=1;i<5;i++){
				BasicButtons[i].transform.GetChild(0).gameObject.SetActive(false);
			}
			arrowRight.enabled=true;
			arrowLeft.enabled=true;
			arrowUp.enabled=true;
			arrowDown.enabled=true;
			TutorialButtonText[0].enabled=true;
			finishCounter=0;
			comboCounter=0;
			CFButtons=GameObject.FindGameObjectWithTag("ComboButton");
			// Each child named exactly "ComboButton" is stored in ComboButtons at the next
			// comboindex and hidden, so the array needs a slot for every such child.
			foreach (Transform child in CFButtons.transform) {
				if(child.name == "ComboButton") {
					ComboButtons[comboindex] = child.gameObject;
					ComboButtons[comboindex].SetActive(false);
					comboindex++;
				}

			}
			// After 2 seconds the timer is paused again and the joystick's third child is shown.
			yield return new WaitForSeconds(2f);
			
			UFE.PauseTimer();
			joystick.transform.GetChild(2).gameObject.SetActive(true);
			
		}
		// The pause button is kept in slot 5 on every level, so BasicButtons needs at least 6
		// entries.
		BasicButtons[5]=GameObject.FindGameObjectWithTag("pauseButton");
		BasicButtons[5].transform.GetChild(0).gameObject.SetActive(true);
		

	}
	/// <summary>
	/// The next free slot in ComboButtons. It is only ever incremented.
	/// </summary>
	int comboindex = 0;
	public void OpponentStart() {
		UFE.SetCPU(2,true);
	}
	/// <summary>
	/// finishCounter and comboCounter are 0/1 latches that block the finishing and gauge coroutines
	/// from starting again.
	/// </summary>
	int finishCounter = 0;
	int comboCounter = 0;

}

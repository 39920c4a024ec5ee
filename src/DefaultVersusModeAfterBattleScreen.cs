/*
 * Shows the after-battle results screen. On Start it spawns the current player's model, hides the
 * in-battle HUD and controller objects, updates the saved match counters, and then picks a result
 * branch from UFE.gameMode and the bridge's Category, enemyIndex and winner fields. Each branch
 * sets the instruction text, coin rewards and which buttons are visible; losses also log analytics
 * and switch the ad state. Wins in map and daily modes start StarShow, which turns the star count
 * into a coin bonus. The coin buttons start HideButtons, which later swaps the success buttons for
 * MainButtons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;


public class DefaultVersusModeAfterBattleScreen : VersusModeAfterBattleScreen {



    #region editor public variables

    public AudioClip onLoadSound;
    public AudioClip music;
    public AudioClip selectSound;
    public AudioClip cancelSound;
    public AudioClip moveCursorSound;

    public Slider SliderBar;

    /// <summary>
    /// Copied from DefaultBattleGUI.Share.starsAcheived in Start; it sets the spawner's star count
    /// and selects StarShow's images and bonus.
    /// </summary>
    int starsAchieved;
    public GameObject starsSpawner;

    /// <summary>
    /// Assigned in Awake, so with more than one instance alive it refers to whichever ran Awake
    /// last.
    /// </summary>
    public static DefaultVersusModeAfterBattleScreen Share;

    public Text instruction;
    public Text coinLabel;
    public Text multipleCoinLabel;
    public Text tripleCoins;
    public GameObject replayButton;
	public GameObject MainButtons;
	public GameObject coinButton;
    public bool stopPreviousSoundEffectsOnLoad;
    public float delayBeforePlayingMusic = 0.1f;
	/// <summary>
	/// Set false by CollectCoins and true by CollectCoinsMultiple.
	/// </summary>
	public bool coinsMultiple;


    public GameObject nextBattleButton;

    public GameObject repeatBattleButton;


    public GameObject mainMenuButton;

    public GameObject coins;

    public GameObject DisableAdButton;
    public GameObject Player;
    public GameObject PlayerPostion;

    public GameObject levelSuccessButtons;
    /// <summary>
    /// StarShow indexes entries 0 to 2 of both arrays, so each needs at least three elements.
    /// </summary>
    public GameObject[] StarsImage;
    public GameObject[] CashBox;

    #endregion

    /// <summary>
    /// Bonus from the last StarShow run: 50, 100 or 150 for 1, 2 or 3 stars.
    /// </summary>
    int starCoins;

    #region event methods

    /// <summary>
    /// After the base update, runs the default menu navigation, with cancel leading to
    /// GoToMainMenu.
    /// </summary>
    public override void DoFixedUpdate() {
        base.DoFixedUpdate();
        this.DefaultNavigationSystem(moveCursorSound, selectSound, cancelSound, GoToMainMenu);
    }

    void Awake()
    {
        Share = this;
        // The replay button depends only on GameConstants.isEveryPlayVideoSupported; MainButtons
        // stay hidden until a result branch, HideButtons or INITSliders shows them.
        if (GameConstants.isEveryPlayVideoSupported)
        {
            replayButton.SetActive(true);
        }
        else
        {

            replayButton.SetActive(false);
        }
        MainButtons.SetActive(false);

    }
    /// <summary>
    /// Fills SliderBar in steps of 0.01, waiting 0.005 s per step, which is at least one frame
    /// each. Once the value reaches 1 it shows MainButtons and hides the slider. The 1.01 bound
    /// keeps a step near 1 inside the loop despite rounding in the running float sum.
    /// </summary>
    public IEnumerator INITSliders()
    {
        yield return new WaitForSeconds(0);
        for (float i = 0; i <= 1.01f; i += 0.01f)
        {
            SliderBar.value = i;
            yield return new WaitForSeconds(0.005f);
            if (SliderBar.value >= 1)
            {
                MainButtons.SetActive(true);
                SliderBar.gameObject.SetActive(false);
            }
        }
    }

    void Start()
    {
        starsAchieved = DefaultBattleGUI.Share.starsAcheived;

        // The resource name is the current player number minus 16; for example, player 17 loads
        // "Players/1". If no such resource exists, Instantiate receives null and throws.
        int currentIndex = GameConstants.getCurrentPlayer() - 16;

        Player = Instantiate(Resources.Load("Players/"+currentIndex)) as GameObject;
        Player.transform.parent = PlayerPostion.transform;
        Player.transform.localPosition = new Vector3(0, 0, 0);
        Player.transform.localScale = new Vector3(100, 100, 100);
        Animator animator = Player.GetComponent<Animator>();
        // The controller is replaced before "Start" is played, so the state is looked up in the
        // newly loaded controller.
        animator.runtimeAnimatorController = Resources.Load("Players/Karatte") as RuntimeAnimatorController;
        Player.transform.localRotation = Quaternion.Euler(0, 180, 0);
        animator.Play("Start");



        GameConstants.TagCounter = 0;
        GameConstants.TagCounterOp = 0;
        if (!AdConstants.shoudDisplayAds())
        {
            DisableAdButton.SetActive(false);
        }
        if (!ControllerScript.isSoundOn())
        {
            // Mutes the AudioSource under the first success button, the same child path that
            // CollectCoins uses for CoinCollectFx.
            levelSuccessButtons.transform.GetChild(0).GetChild(0).GetComponent<AudioSource>().volume = 0;
        }

        UFEBridgeScript.instance.HeaderMenu.SetActive(true);

        // The saved total is increased every time this screen starts, whatever the result.
        GameConstants.TotalMatches =  GameConstants.getTotalMatches()+1;

        GameConstants.setTotalMatches(GameConstants.TotalMatches);

        UFE.DisableCanvasScaler();


        GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>().sortingOrder=3;

        if (!ControllerScript.hasUserRatedApp() && UFEBridgeScript.instance.Category == "me")
        {

        }


        // FindGameObjectWithTag finds only active objects, so each object is looked up twice: once
        // for the null check and again to hide it.
        if (GameObject.FindGameObjectWithTag("HUD") != null)
        {
            GameObject.FindGameObjectWithTag("HUD").SetActive(false);
        }
        if (GameObject.FindGameObjectWithTag("GameController") != null)
        {
            GameObject.FindGameObjectWithTag("GameController").SetActive(false);
        }

        if (UFE.gameMode == GameMode.KnockoutMode)
        {
            // In knockout mode any Category other than "me" takes the losing path. It resets the
            // knockout match number to 0, so the next knockout run starts from the beginning.
            if (UFEBridgeScript.instance.Category != "me")
            {
				GenericSingletonClass<AnalyticsManager>.Instance.characterDeath (UFEGameConstants.getKnockoutMatchNumber(), GameConstants.getCurrentPlayer());
                GameConstants.MatchesLost = GameConstants.getMatchesLost () + 1;
                GameConstants.setMatchesLost(GameConstants.MatchesLost);

                MainButtons.SetActive(true);

                coinButton.SetActive(false);
				instruction.text = "You Got KNOCKED OUT !!!";
                KnockoutSummaryManager.descriptionText = "KNOCKED OUT !!!";
				coinLabel.text = "0";
				levelSuccessButtons.SetActive(false);
                Instantiate(Resources.Load("SubMenus/KnockoutEndSummary"));
                nextBattleButton.SetActive(false);
                repeatBattleButton.SetActive(false);
                UFEGameConstants.setKnockoutMatchNumber(0);

                Debug.Log("ko menu");

                if (DefaultBattleGUI.Share.Camera != null)
                {
                    Destroy(DefaultBattleGUI.Share.Camera);
                }

                // For Ad
                GameObject ui = GameObject.FindGameObjectWithTag("UI");

                if (ui != null)
                {
                    AdConstants.currentState = AdConstants.States.OnGameOver;
                    ui.GetComponent<AdController>().ChangeState();
                }


            }
            else
            {
                // When enemyIndex is 8, the final-winner branch runs and shows the summary prefab.
                // Any other value awards 20 coins, spawns stars and advances the knockout match
                // number.
                if (UFEBridgeScript.instance.enemyIndex != 8)
                {
                    GameConstants.MatchesWon = GameConstants.getMatchesWon() + 1;
                    GameConstants.setMatchesWon(GameConstants.MatchesWon);
                    instruction.text = "You knocked out " + UFEBridgeScript.instance.looserName + "!";

                    // The 20 coins are saved at once; StarShow doesn't run here, so the label
                    // keeps 20 and the multiple label shows 40.
                    GameConstants.updateCoins(GameConstants.getCoins() + 20);
                    coinLabel.text = "" + 20;
                    multipleCoinLabel.text = "" + 40;
                    starsSpawner.GetComponent<StarSpawnManager>().StarsToSpawn = starsAchieved;
                    starsSpawner.SetActive(true);

                    
                    UFEGameConstants.setKnockoutMatchNumber(UFEGameConstants.getKnockoutMatchNumber() + 1);


                    nextBattleButton.SetActive(true);
                    repeatBattleButton.SetActive(false);
                }
                else
                {
                    GameConstants.MatchesWon = GameConstants.getMatchesWon() + 1;
                    GameConstants.setMatchesWon(GameConstants.MatchesWon);
                    instruction.text = "Congrats, you beat Everyone!!!";
                    KnockoutSummaryManager.descriptionText = "WINNER !!!";
                    Instantiate(Resources.Load("SubMenus/KnockoutEndSummary"));
                    UFEGameConstants.setKnockoutMatchNumber(UFEGameConstants.getKnockoutMatchNumber()+1);
                    nextBattleButton.SetActive(false);
                    Debug.Log("ko menu");
                }
            }
        }
        else if (UFE.gameMode == GameMode.MapMode)
        {

            nextBattleButton.SetActive(true);
            // Levels above 20 are reported as HIGH_LEVEL_ENDED; all others are reported as
            // LEVEL_ENDED.
            if(LevelsMenuListener.Share.CurrentbuttonClicked>20)
                GenericSingletonClass<AnalyticsManager>.Instance.LevelStatus(AnalyticsManager.levelState.HIGH_LEVEL_ENDED, LevelsMenuListener.Share.CurrentbuttonClicked);
            else
                GenericSingletonClass<AnalyticsManager>.Instance.LevelStatus(AnalyticsManager.levelState.LEVEL_ENDED, LevelsMenuListener.Share.CurrentbuttonClicked);
            if (UFEBridgeScript.instance.Category =="me")
            {
                GameConstants.MatchesWon = GameConstants.getMatchesWon() + 1;
                GameConstants.setMatchesWon(GameConstants.MatchesWon);

                // Unlocking Characters
                if (LevelsMenuListener.Share.CurrentbuttonClicked == GameConstants.getUnlockedItems())
                {
                    GameConstants.setUnlockedItems(GameConstants.getUnlockedItems() + 1);
                }


                // StarShow runs up to its first yield here and adds its bonus on a later frame;
                // starsAchieved is already set by then.
                StartCoroutine("StarShow");

                instruction.text = "Level " + GameConstants.MapLevelNo+ " cleared!";

                Debug.Log("tag unlocked"+GameConstants.isItemUnlocked("tag"));

                // Clearing map level 2 unlocks "tag" only once and reveals the fourth child of
                // levelSuccessButtons.
                if (GameConstants.MapLevelNo==2 && !GameConstants.isItemUnlocked("tag")) {
                    Debug.Log("tag unlocked");
                    GameConstants.unlockItem("tag");

                    levelSuccessButtons.transform.GetChild(3).gameObject.SetActive(true);
                }
                

                // Saves the stars under the clicked level button's index.
                GameConstants.SetStarsCount(LevelsMenuListener.Share.CurrentbuttonClicked, starsAchieved);

                starsSpawner.GetComponent<StarSpawnManager>().StarsToSpawn = starsAchieved;
                starsSpawner.SetActive(true);
            }
            else
            {
				GenericSingletonClass<AnalyticsManager>.Instance.characterDeath (GameConstants.MapLevelNo, GameConstants.getCurrentPlayer());
				// For Ad
				GameObject ui = GameObject.FindGameObjectWithTag("UI");

				if (ui != null)
				{
					AdConstants.currentState = AdConstants.States.OnGameOver;
					ui.GetComponent<AdController>().ChangeState();
				}
                GameConstants.MatchesLost = GameConstants.getMatchesLost() + 1;
                GameConstants.setMatchesLost(GameConstants.MatchesLost);


                
                MainButtons.SetActive(true);

                coinButton.SetActive(false);
                nextBattleButton.SetActive(false);

                instruction.text = "Level - "+GameConstants.MapLevelNo + " Failed";
                coinLabel.text = "0";
				levelSuccessButtons.SetActive(false);

                if (DefaultBattleGUI.Share.Camera != null)
                {
                    Destroy(DefaultBattleGUI.Share.Camera);
                }

            }
        }
        else if (UFE.gameMode == GameMode.DailyChallenge)
        {

            // dayCheck runs before newDate is read, and the date and daily counter are saved on
            // both win and loss.
            EpisodeMenuScript.Share.dayCheck();
            string myDate = Convert.ToString(EpisodeMenuScript.Share.newDate);

            // To Lock Next Play Day
            PlayerPrefs.SetString("PlayDate", myDate);

            GameConstants.setDailyCounter(0);

            repeatBattleButton.SetActive(false);
            if (UFEBridgeScript.instance.Category == "me")
            {


                GameConstants.MatchesWon = GameConstants.getMatchesWon() + 1;
                GameConstants.setMatchesWon(GameConstants.MatchesWon);
                instruction.text = "You WON Today's Challenge!!";

                // A win saves 500 coins, and StarShow then adds the star bonus; coinLabel shows
                // only the star bonus.
                int challengeCoins = 500;
                GameConstants.updateCoins(GameConstants.getCoins() + challengeCoins);

                starsSpawner.GetComponent<StarSpawnManager>().StarsToSpawn = starsAchieved;
                starsSpawner.SetActive(true);

                StartCoroutine("StarShow");

            }
            else
            {
				GenericSingletonClass<AnalyticsManager>.Instance.characterDeath (1,GameConstants.getCurrentPlayer());
				// For Ad
				GameObject ui = GameObject.FindGameObjectWithTag("UI");

				if (ui != null)
				{
					AdConstants.currentState = AdConstants.States.OnGameOver;
					ui.GetComponent<AdController>().ChangeState();
				}
                GameConstants.MatchesLost = GameConstants.getMatchesLost() + 1;
                GameConstants.setMatchesLost(GameConstants.MatchesLost);


               
                MainButtons.SetActive(true);

                coinButton.SetActive(false);

                instruction.text = "You Lost Today's Challenge :(";
                coinLabel.text = "0";
				levelSuccessButtons.SetActive(false);

                if (DefaultBattleGUI.Share.Camera != null)
                {
                    Destroy(DefaultBattleGUI.Share.Camera);
                }

            }
        }
        else
        {
            // MatchesWon is increased before the winner check, so a loss here increases both the
            // won and lost counters.
            GameConstants.MatchesWon = GameConstants.getMatchesWon() + 1;
            GameConstants.setMatchesWon(GameConstants.MatchesWon);
            nextBattleButton.SetActive(true);
            repeatBattleButton.SetActive(true);
            // A win is detected by comparing winnerName with the temporary player name.
            if (UFEBridgeScript.instance.winnerName == GameConstants.getTempPlayerName())
            {
                instruction.text = "Well done, you just smashed " + UFEBridgeScript.instance.looserName;
            }
            else
            {
				GenericSingletonClass<AnalyticsManager>.Instance.characterDeath (2,GameConstants.getCurrentPlayer());
                nextBattleButton.SetActive(false);
                GameConstants.MatchesLost = GameConstants.getMatchesLost() + 1;
                GameConstants.setMatchesLost(GameConstants.MatchesLost);
                MainButtons.SetActive(true);
                instruction.text = "You lost, better luck next time!";
            }
        }

        GameConstants.TagFull = false;
        // This lookup expects an active object tagged UI.
        if (AdConstants.shouldBannerShowInMatch == 1)
        {
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
        }

    }


    public IEnumerator StarShow()
    {
        // Waits for the next frame before applying the star results.
        yield return new WaitForSeconds(0);
        // With 0 stars no branch runs, so starCoins keeps its field value, which is 0 unless it
        // was set before.
        if (starsAchieved == 1)
        {
            // For 1 to 3 stars, shows that many star images and the one matching cash box. Other
            // values leave the images as they are and fall through to the shared code below.
            StarsImage[0].SetActive(true);
            StarsImage[1].SetActive(false);
            StarsImage[2].SetActive(false);

            CashBox[0].SetActive(true);
            CashBox[1].SetActive(false);
            CashBox[2].SetActive(false);
            starCoins = 50;
        }
        if (starsAchieved == 2)
        {
            StarsImage[0].SetActive(true);
            StarsImage[1].SetActive(true);
            StarsImage[2].SetActive(false);

            CashBox[0].SetActive(false);
            CashBox[1].SetActive(true);
            CashBox[2].SetActive(false);
            starCoins = 100;
        }
        if (starsAchieved == 3)
        {
            StarsImage[0].SetActive(true);
            StarsImage[1].SetActive(true);
            StarsImage[2].SetActive(true);

            CashBox[0].SetActive(false);
            CashBox[1].SetActive(false);
            CashBox[2].SetActive(true);
            starCoins = 150;
        }
        GameConstants.updateCoins(GameConstants.getCoins() + starCoins);
        coinLabel.text = "" + starCoins;
        // The label shows twice the bonus, but only the single bonus is saved; for example, 2
        // stars saves 100 and shows 100 and 200.
        multipleCoinLabel.text = "" + starCoins * 2;
    }

    public override void OnShow() {
        base.OnShow();
        // Music and the load sound are both delayed by delayBeforePlayingMusic, while StopSounds
        // runs at once, before either plays.
        if (music != null) UFE.DelayLocalAction(delegate() { UFE.PlayMusic(music); }, delayBeforePlayingMusic);
        if (stopPreviousSoundEffectsOnLoad) UFE.StopSounds();
        if (onLoadSound != null) UFE.DelayLocalAction(delegate() { UFE.PlaySound(onLoadSound); }, delayBeforePlayingMusic);
    }

    #endregion


    #region public methods

    public void WatchVideoAdsClicked()
    {
        // DoubleCoinsButton is set even when no UI object is found and the ad state isn't changed.
        GenericSingletonClass<AnalyticsManager>.Instance.rewarded_watch(AnalyticsManager.rewardedstate.FREE_COINS,-1,-1);
        Debug.Log("Watch Video Ad");

        GameObject ui = GameObject.FindGameObjectWithTag("UI");

        if (ui != null)
        {
            AdConstants.currentState = AdConstants.States.OnRewarded;
            ui.GetComponent<AdController>().ChangeState();
        }

        GameConstants.DoubleCoinsButton = true;
      
    }

    public void viewLastRecording()
    {

    }
		
	public void RateUsButtonClicked()
	{	
		GenericSingletonClass<AnalyticsManager>.Instance.rateus();
		
				// Opens a store listing URL built from AdConstants.packageName.
				Application.OpenURL( "https://play.google.com/store/apps/details?id=" + AdConstants.packageName);
		
	}
   
    public void CollectCoins()
    {
		coinsMultiple = false;
        // Leaves only the first success button visible. Outside Category "me", no effect or
        // HideButtons runs, so the other buttons stay hidden and MainButtons doesn't appear.
        levelSuccessButtons.transform.GetChild(1).gameObject.SetActive(false);
        levelSuccessButtons.transform.GetChild(2).gameObject.SetActive(false);
        if (UFEBridgeScript.instance.Category == "me")
        {
            levelSuccessButtons.transform.GetChild(0).GetChild(0).gameObject.GetComponent<CoinCollectFx>().ButtonPressed();
			StartCoroutine ("HideButtons");
        }
         
    }

    IEnumerator HideButtons()
    {
        // After 2 seconds, refreshes the header coins, switches to the game-over ad state and
        // swaps the success buttons for MainButtons. It expects an active object tagged Header.
        yield return new WaitForSeconds(2f);
        GameObject.FindGameObjectWithTag ("Header").GetComponent<HeaderMenuListener> ().updateCoins ();
		GameObject ui = GameObject.FindGameObjectWithTag("UI");

		if (ui != null)
		{
			AdConstants.currentState = AdConstants.States.OnGameOver;
			ui.GetComponent<AdController>().ChangeState();
		}
        MainButtons.SetActive(true);

        levelSuccessButtons.SetActive(false);
        // The rating dialog appears only when the user hasn't rated, Category is "me" and
        // MapLevelNo is above 2.
        if (!ControllerScript.hasUserRatedApp() && UFEBridgeScript.instance.Category == "me" && GameConstants.MapLevelNo > 2)
        {
            Instantiate(Resources.Load("SubMenus/5StarRatingDialog"));
        }
    }
    public void CollectCoinsMultiple()
    {
		coinsMultiple = true;
        // Mirrors CollectCoins using the second button, but with no Category check, so HideButtons
        // always follows.
        levelSuccessButtons.transform.GetChild(0).gameObject.SetActive(false);
        levelSuccessButtons.transform.GetChild(2).gameObject.SetActive(false);

        levelSuccessButtons.transform.GetChild(1).GetChild(0).gameObject.GetComponent<CoinCollectFx>().ButtonPressed();
        StartCoroutine("HideButtons");
        
    }

    public void SoundOn()
    {
        // Enables the coins AudioSource only when sound is on and never disables it; the header
        // coins are always refreshed.
        if (ControllerScript.isSoundOn())
        {
            coins.GetComponent<AudioSource>().enabled = true;
        }
        GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();

    }

    public void AdsBlock()
    {
        // Starts the no-ads purchase through IAPGameConstants.
        IAPGameConstants.IAP_NoAds();
    }

	public void CoinsVideoClicked()
	{
		// Spawns the coins video dialog prefab.
		Instantiate(Resources.Load("SubMenus/CoinsVideoDialog"));
	}


    #endregion
}

/*
 * Runs the episode screen. Start restores the header, music, unlock button and first-play
 * tutorial. dayCheck then loads the saved daily-challenge dates, which LateUpdate compares with
 * the clock every frame to either enable the daily button or show a countdown. Each mode button
 * checks the unlock rules kept in GameConstants, sets UFE up for a human player against the CPU,
 * instantiates the next menu prefab from Resources and destroys this menu's root object. A locked
 * mode instead passes its message through the static AlertDialogManager.descriptionText and then
 * instantiates the shared AlertDialog prefab.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class EpisodeMenuScript : MonoBehaviour
{
    public GameObject Render1;
    public GameObject Render2;
    public GameObject Render3;
    public GameObject Render4;
    public GameObject TutorialImage;
    public GameObject arrow;
    public GameObject PlayButton;
    public GameObject Cam3;
    public GameObject unlockModesBtn;
    public GameObject PlayerPostion;
    /// <summary>
    /// Set in Awake, so it points at the most recently woken instance.
    /// MainMenuListener.PressPlayDelayTime uses it to destroy an existing episode menu before
    /// creating a new one.
    /// </summary>
    public static EpisodeMenuScript Share;
    public GameObject dailyChallengeButton;
    public GameObject layer;
    Color ButtonColor;
    bool challengeAccepted;
    string stringDate;
    string stringNextDate;
    /// <summary>
    /// Loaded by dayCheck from the saved NextDate; LateUpdate counts down to it while the daily
    /// challenge is locked.
    /// </summary>
    public DateTime nextDate;
    /// <summary>
    /// Last saved play date; LateUpdate unlocks the daily challenge once at least one whole day has
    /// passed since it.
    /// </summary>
    public DateTime oldDate;
    public DateTime newDate;
    public Text remainingTime;
    /// <summary>
    /// Rolled in LateUpdate and also saved through GameConstants.setDailyEnemy and
    /// setDailyEnemyPartner.
    /// </summary>
    public int enemyRand;
    public int enemyRand2;
    public void Awake()
    {
        Share = this;
    }
    // Use this for initialization
    void Start ()
    {
        if (AdConstants.shouldBannerShowInMatch == 1)
        {
            UFEBridgeScript.instance.HeaderMenu.SetActive(true);
        }

        HeaderMenuListener.Share.Stage.SetActive(false);
        BackgroundMusicController.instance.gameObject.GetComponent<AudioSource>().clip = BackgroundMusicController.instance.BMSound;
        BackgroundMusicController.instance.play();
        // Starts disabled, and LateUpdate enables it if a day has passed. dayCheck must run here
        // because Start always precedes the first LateUpdate, which reads oldDate and nextDate.
        dailyChallengeButton.GetComponent<Button>().interactable = false;
        dayCheck();
        if (!AdConstants.shouldDisplayUnlockMode())
        {
            unlockModesBtn.SetActive(false);
        }
        // When FirstPlay is 1, the tutorial overlay appears. UI children draw after their parent,
        // so moving PlayButton under TutorialImage keeps it above the overlay, and its Animator is
        // switched on.
        if (PlayerPrefs.GetInt("FirstPlay") == 1)
        {
            TutorialImage.gameObject.SetActive(true);
            arrow.gameObject.SetActive(true);
            PlayButton.transform.SetParent(TutorialImage.transform);
            PlayButton.transform.GetComponent<Animator>().enabled = true;
        }
    }

    void OnEnable()
    {
        UFEBridgeScript.instance.setCameraToInitialPosition();
    }

    void RenderActive()
    {
        Render1.SetActive(true);
        Render2.SetActive(true);
        Render3.SetActive(true);
        Render4.SetActive(true);
    }

    public void Back()
    {
        // MenuManager state is set before the main menu prefab loads. Destroying the root removes
        // the whole episode menu hierarchy, not just this component.
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        Instantiate(Resources.Load("Menus/MainMenu"));
        Destroy(transform.root.gameObject);
    }

    public void quickStartButtonClicked()
    {
        UFEBridgeScript.state = UFEBridgeScript.MenuState.MAP_MENU;

        GameConstants.mode = GameConstants.GameMode.MAP;
        UFE.gameMode = GameMode.MapMode;
        // Player 1 is human and player 2 is the CPU, as in the other match launchers in this
        // class.
        UFE.SetCPU(1, false);
        UFE.SetCPU(2, true);
        Instantiate(Resources.Load("Menus/LevelsMenu"));
        Destroy(transform.root.gameObject);
    }

    public void GoToCareerModeScreen()
    {
        // KO mode needs at least 10 unlocked items or GetUnlockMode returning 1. modeId 4 matches
        // the value comboSelectionMenu assigns for the same mode.
        if (GameConstants.getUnlockedItems() >= 10 || GameConstants.GetUnlockMode() == 1)
        {
            GameConstants.modeId = 4;
            UFE.SetCPU(1, false);
            UFE.SetCPU(2, true);
            UFE.gameMode = GameMode.KnockoutMode;
            Instantiate(Resources.Load("Menus/SuddenDeathTournament"));
            Destroy(transform.root.gameObject);
        }
        else
        {
            AlertDialogManager.descriptionText = "You have to first complete 10 levels in Level Mode to unlock KO Mode";
            Instantiate(Resources.Load("SubMenus/AlertDialog"));
            transform.root.gameObject.SetActive(true);
        }
    }


    public void multiEnemiesButtonClicked()
    {
        // Stage is activated before the unlock check, so it stays on even when the alert branch
        // runs.
        HeaderMenuListener.Share.Stage.SetActive(true);
        if (GameConstants.getUnlockedItems() >= 5 || GameConstants.GetUnlockMode() == 1)
        {
            // With sound off, the AudioSource on the GroundPos-tagged object is silenced; that
            // object must exist for this line to succeed.
            if (!ControllerScript.isSoundOn())
            {
                GameObject.FindGameObjectWithTag("GroundPos").
                transform.GetComponent<AudioSource>().volume = 0;
            }
            GameConstants.PlayerStamina = GameConstants.getStamina(GameConstants.getCurrentPlayer());
            if (AdConstants.shouldBannerShowInMatch == 1)
            {
                GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
            }
            // Resets the run: the win count goes to zero and the first enemy pair is taken from
            // row 0 of InfinitePairs.
            GameConstants.Totalwins = 0;
            GameConstants.PlayFirstTime = true;
            UFE.SetCPU(1, false);
            UFE.SetCPU(2, true);
            UFE.gameMode = GameMode.MultiEnimies;
            GameConstants.enemyIndexUpdate = 0;
            UFEBridgeScript.instance.enemyIndex = GameConstants.InfinitePairs[GameConstants.enemyIndexUpdate, 0];
            UFEBridgeScript.instance.enemy2Index = GameConstants.InfinitePairs[GameConstants.enemyIndexUpdate, 1];
            // Player ids are 16 above enemy indices, so player 17 is index 1. If either of the
            // player's characters matches an enemy slot, that slot falls back to row 7 of
            // InfinitePairs. For example, current player 17 with enemyIndex 1 gives enemyIndex =
            // InfinitePairs[7, 0].
            if (GameConstants.getCurrentPlayer() - 16 == UFEBridgeScript.instance.enemyIndex || GameConstants.getCurrentPlayer2() - 16 == UFEBridgeScript.instance.enemyIndex)
            {
                UFEBridgeScript.instance.enemyIndex = GameConstants.InfinitePairs[7, 0];
                Debug.Log(" here");
            }
            if (GameConstants.getCurrentPlayer() - 16 == UFEBridgeScript.instance.enemy2Index || GameConstants.getCurrentPlayer2() - 16 == UFEBridgeScript.instance.enemy2Index)
            {
                UFEBridgeScript.instance.enemy2Index = GameConstants.InfinitePairs[7, 1];
                Debug.Log(" or here");
            }
            // Both enemy indices are settled before selectMyPlayer, selectEnemy and
            // fightMenuCalled run, in that order.
            UFEBridgeScript.instance.selectMyPlayer();
            UFEBridgeScript.instance.selectEnemy();
            UFEBridgeScript.instance.fightMenuCalled();
            UFEBridgeScript.instance.HeaderMenu.SetActive(false);
            // Every entry into Infinite Battle raises the stored count by one, reports the new
            // value to Analytics, then saves it. For example, a stored 3 is sent and saved as 4.
            GameConstants.MaximumInfiniteLevelsPlayed = GameConstants.getMaximumInfinteLevelPlayed();
            GameConstants.MaximumInfiniteLevelsPlayed++;
            Analytics.CustomEvent("InfiniteEnemies", new Dictionary<string, object> { { "InfiniteEnemieslevel", GameConstants.MaximumInfiniteLevelsPlayed } });
            GameConstants.saveMaximumInfinteLevelPlayed(GameConstants.MaximumInfiniteLevelsPlayed);
            // Destroys the Player1-tagged object and then this menu's root before the fight takes
            // over.
            Destroy(GameObject.FindGameObjectWithTag("Player1"));
            Destroy(transform.root.gameObject);

        }
        else
        {
            AlertDialogManager.descriptionText = "You have to first complete 5 levels in Level Mode to unlock Infinite Battle";
            Instantiate(Resources.Load("SubMenus/AlertDialog"));
            transform.root.gameObject.SetActive(true);
        }
        // Runs in both branches, so the PlayerPartner object is removed even when the mode stays
        // locked.
        Destroy(GameObject.FindGameObjectWithTag("PlayerPartner"));
    }
    public void ComingSoon()
    {
        AlertDialogManager.descriptionText = "Coming Soon :)";
        Instantiate(Resources.Load("SubMenus/AlertDialog"));
    }

    public void comboSelectionMenu(int modeNum)
    {
        
        // Modes 1 and 2 are always allowed. Mode 3 needs at least 5 unlocked items and mode 4 at
        // least 10, unless GetUnlockMode returns 1. Example: with 7 items, mode 3 passes and mode
        // 4 shows the KO alert.
        if (modeNum == 1 || modeNum == 2 || (modeNum == 3&&(GameConstants.getUnlockedItems() >= 5|| GameConstants.GetUnlockMode() == 1)) || (modeNum == 4 && (GameConstants.getUnlockedItems() >= 10 || GameConstants.GetUnlockMode() == 1)))
        {
            GameConstants.modeId = modeNum;
            // The root is hidden, not destroyed, so this object and Share stay alive while the
            // next menu is open.
            transform.root.gameObject.SetActive(false);

            if (modeNum == 1)
            {
                Instantiate(Resources.Load("Menus/LevelsMenu"));
            }
            else if (modeNum == 2)
            {
                Instantiate(Resources.Load("Menus/ComboSelectionMenu"));
            }
        }
        else
        {
            // Any refused mode other than 3 gets the KO Mode message.
            if (modeNum == 3)
            {
                AlertDialogManager.descriptionText = "You have to first complete 5 levels in Level Mode to unlock Infinite Battle";
            }
            else
            {
                AlertDialogManager.descriptionText = "You have to first complete 10 levels in Level Mode to unlock KO Mode";
            }
            Instantiate(Resources.Load("SubMenus/AlertDialog"));
            transform.root.gameObject.SetActive(true);
        }
    }
    public void UnlockAllModes()
    {
        // Sets the flag that every unlock gate in this class checks through GetUnlockMode, with no
        // purchase step; UnlockAllModes2 goes through IAPGameConstants instead.
        GameConstants.SetUnlockMode(1);
        AlertDialogManager.descriptionText = "You Unlocked All Modes";
        Instantiate(Resources.Load("SubMenus/AlertDialog"));
    }


    public void UnlockAllModes2()
    {
        IAPGameConstants.IAP_UnlockModes();
    }

    public void dayCheck()
    {
        // With no stored PlayDate the fallback string is used. NextDate then defaults to that date
        // plus one day, written with DateTime.ToString and read back with DateTime.Parse.
        stringDate = PlayerPrefs.GetString("PlayDate","01/01/2000 00:00:00");
        stringNextDate = PlayerPrefs.GetString("NextDate", DateTime.Parse(stringDate).AddDays(1).ToString());
        nextDate = DateTime.Parse(stringNextDate);
        oldDate = DateTime.Parse(stringDate);
    }

    public void LateUpdate()
    {
        
        newDate = DateTime.Now;
        // TimeSpan.Days counts whole days, so 23 hours after oldDate still shows the countdown and
        // 24 hours unlocks the challenge. This runs every frame, so the button follows the clock
        // without a reload.
        if (newDate.Subtract(oldDate).Days>=1)
        {
            dailyChallengeButton.GetComponent<Button>().interactable = true;
            dailyChallengeButton.GetComponent<Image>().color = Color.white;
            remainingTime.text = "Play!!";
            remainingTime.GetComponent<Animator>().enabled = true;
            // Enemies are rolled only while the daily counter is 0; setting it to 1 stops later
            // frames from rolling again. Integer Random.Range excludes its upper bound, giving an
            // enemy from 1 to 7 and a partner from 8 to 14.
            if (GameConstants.getDailyCounter () == 0){
		 				 enemyRand = UnityEngine.Random.Range (1, 8);
		 				 enemyRand2 = UnityEngine.Random.Range (8, 15);
		 				 GameConstants.setDailyEnemy (enemyRand);
		 				 GameConstants.setDailyEnemyPartner (enemyRand2);
		 				 GameConstants.setDailyCounter (1);
		 			}
        }
        else
        {
            // TimeSpan.Hours is only the hour component, so a gap of 1 day and 2 hours shows 2
            // hours.
            TimeSpan ts = nextDate.Subtract(DateTime.Now);
            dailyChallengeButton.GetComponent<Button>().interactable = false;
            dailyChallengeButton.GetComponent<Image>().color = new Color32(200,200,200,255);
            layer.GetComponent<Image>().color = new Color32(200,200,200,255);
            remainingTime.GetComponent<Animator>().enabled = false;
            remainingTime.text = ts.Hours.ToString("f00") + ":"
                +ts.Minutes.ToString("f00")+":"+ts.Seconds.ToString("f00");
            
        }
    }
    public void playDailyChallengeButton()
    {
        challengeAccepted = true;
        if (challengeAccepted)
        {
            remainingTime.text = "Play!!";
            // DailyChallenge destroys this menu's root, but Destroy is deferred to the end of the
            // frame, so the counting below still runs.
            DailyChallenge();
            // The counter is read, incremented and saved, and Analytics receives the new total
            // read back after the save.
            GameConstants.setDailyChallengePlayed(GameConstants.getDailyChallengePlayed() + 1);
            Analytics.CustomEvent("Daily",new Dictionary<string,object>
                {{"DailyChallenge",GameConstants.getDailyChallengePlayed()},
            });
        }
    }

    public void DailyChallenge()
    {
        UFE.SetCPU(1, false);
        UFE.SetCPU(2, true);
        UFE.gameMode =GameMode.DailyChallenge;
        Instantiate(Resources.Load("SubMenus/VersusMenu"));
        Destroy(transform.root.gameObject);
    }

    public void ButtonSound(AudioClip ButtonSound)
    {
        BackgroundMusicController.instance.playButtonSound(ButtonSound);
    }


}

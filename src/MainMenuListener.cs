/*
 * Drives the main menu. Start resets the tag counters, sets the UFE and menu state machines to
 * main menu and versus mode, spawns the current player's model as an idle preview, shows the
 * banner ad and starts the music. Each button opens another menu by instantiating a Resources
 * prefab and destroying this menu's root, switches between the menu and settings canvases, or
 * hands off to ads, in-app purchases, analytics or external links. Play goes through a short
 * coroutine that leaves a single episode menu in place. Share, set in Awake, exposes the live
 * instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using System.Collections.Generic;
using UnityEngine.Monetization;

public class MainMenuListener : MonoBehaviour
{
    public GameObject Player;
    public GameObject PlayerPostion;
    public GameObject DisableAdButton;
    public GameObject menuCanvas;
    public GameObject settingsCanvas;
    public GameObject PlayButton;
    public GameObject TutorialImage;
    public GameObject arrow;
    public Toggle musicToggle;
    public Material bg;
    public Material ground;
    public static MainMenuListener Share;

    private void Awake()
    {
        Share = this;
    }
    // Use this for initialization
    void Start()
    {
        GameObject ui = GameObject.FindGameObjectWithTag("UI");

        // CFButtons is captured only when in-match banners are on and a GameController-tagged
        // object exists; otherwise its previous value is kept.
        if (AdConstants.shouldBannerShowInMatch == 1 && GameObject.FindGameObjectWithTag("GameController") != null)
        {
            GameConstants.CFButtons = GameObject.FindGameObjectWithTag("GameController");
        }

        HeaderMenuListener.Share.Stage.SetActive(false);

        // Tag counters restart at 0 each time the main menu starts.
        GameConstants.TagCounter = 0;
        GameConstants.TagCounterOp = 0;

        UFEBridgeScript.state = UFEBridgeScript.MenuState.MAIN_MENU;
        UFE.gameMode = GameMode.VersusMode;


        // Overwrites the name of UFE character slot 0 with the saved temporary player name on
        // every visit.
        UFE.config.characters[0].characterName = GameConstants.getTempPlayerName();

        UFE.EnableCanvasScaler();

        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        MenuManager.subState = MenuManager.SubMenuState.MAIN_MENU;

        UFEBridgeScript.instance.HeaderMenu.SetActive(true);

        if (musicToggle != null)
        {
            // The toggle shows the inverse of the music flag: isOn is true when music is off,
            // which matches SoundOnOff inverting its argument.
            musicToggle.isOn = !UFE.config.music;
        }

        if (ui != null)
        {
            // The ad state changes to OnMainMenu except while isfirstTime is set.
            if (!GameConstants.isfirstTime)
            {
                AdConstants.currentState = AdConstants.States.OnMainMenu;
                ui.GetComponent<AdController>().ChangeState();
            }
        }

        if (GameObject.FindGameObjectWithTag("Header") != null)
        {
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().updateCoins();
        }

        Debug.Log(GameConstants.getCurrentPlayer());

        // The prefab path is the current player minus 16. Player 17 loads "Players/1".
        int currentIndex = GameConstants.getCurrentPlayer() - 16;
        Player = Instantiate(Resources.Load("Players/" + currentIndex)) as GameObject;
        Player.transform.parent = PlayerPostion.transform;
        Player.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // Scale and rotation are set in local space after parenting, so they apply relative to
        // PlayerPostion.
        Player.transform.localScale = new Vector3(1400.0f, 1400.0f, 1400.0f);
        Animator animator = Player.GetComponent<Animator>();
        // The controller is replaced before Play is called, so the Karatte controller must contain
        // an Idle state.
        animator.runtimeAnimatorController = Resources.Load ("Players/Karatte") as RuntimeAnimatorController;
        Player.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        animator.Play("Idle");

        // Unlike the checked use above, this requires a "UI"-tagged object with an
        // AdController.
        ui.GetComponent<AdController>().ShowBannerAd();

        BackgroundMusicController.instance.gameObject.GetComponent<AudioSource>().clip = BackgroundMusicController.instance.BMSound;
        BackgroundMusicController.instance.play();
        // The ad-removal button is hidden once shoudDisplayAds returns false.
        if (!AdConstants.shoudDisplayAds())
        {
            DisableAdButton.SetActive(false);
        }

        // Same first-play tutorial as the episode menu: PlayButton moves under TutorialImage and
        // its Animator starts.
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

    void Update()
    {
        // Escape, which Unity also raises for the Android back button, quits the application from
        // this menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void SoundOnOff(bool Enalble)
    {
        // The argument is inverted first, so a toggle turned on means sound off. Example: isOn
        // true passes false to sound effects, music and ControllerScript alike.
        Enalble = !Enalble;
        UFE.SetSoundFX(Enalble);
        UFE.SetMusic(Enalble);
        ControllerScript.toggleSoundOnOff (Enalble);
    }

    public void exitButton()
    {
        Application.Quit();
    }


    public void quickStartButtonClicked()
    {
        UFEBridgeScript.state = UFEBridgeScript.MenuState.MAP_MENU;

        GameConstants.mode = GameConstants.GameMode.MAP;
        UFE.gameMode = GameMode.MapMode;
        UFE.SetCPU(1, false);
        UFE.SetCPU(2, true);
        // A menu prefab held on BackgroundMusicController is preferred; Resources/Menus/MapMenu is
        // loaded only when that reference is null.
        if (BackgroundMusicController.instance.MapMenus != null)
        {
            Debug.Log("///////////////1");
            Instantiate(BackgroundMusicController.instance.MapMenus);
        }
        else
        {
            Debug.Log("///////////////2");
            Instantiate(Resources.Load("Menus/MapMenu"));
        }
        Destroy(transform.root.gameObject);

    }

    public void GoToCareerModeScreen()
    {
        // Unlike EpisodeMenuScript.GoToCareerModeScreen, this path has no unlock check and leaves
        // modeId unchanged.
        UFE.SetCPU(1, false);
        UFE.SetCPU(2, true);
        UFE.gameMode = GameMode.KnockoutMode;
        Instantiate(Resources.Load("Menus/SuddenDeathTournament"));
        Destroy(transform.root.gameObject);
    }

    public void editPlayerButtonClicked()
    {
        Instantiate(Resources.Load("Menus/PlayerSelectionMenu"));
        Destroy(transform.root.gameObject);
    }

    public void settingButtonClicked()
    {
        UFE.StartOptionsScreen();
        Destroy(transform.root.gameObject);
    }

    public void clearAllClicked()
    {
        // The dialog is created before PlayerPrefs.DeleteAll. DeleteAll wipes every saved key,
        // including FirstPlay, the daily-challenge dates and the per-player unlock counts read in
        // these menus.
        AlertDialogManager.descriptionText = "Game Data Restored!";
        Instantiate(Resources.Load("SubMenus/AlertDialog"));
        PlayerPrefs.DeleteAll();

    }

    public void RateUsButtonClicked()
    {

        // The analytics call is made first, then the store page address is built from
        // AdConstants.packageName.
        GenericSingletonClass<AnalyticsManager>.Instance.rateus();
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + AdConstants.packageName);
    }

    public void moreGames()
    {
        GenericSingletonClass<AnalyticsManager>.Instance.moregames();
        Application.OpenURL(AdConstants.developerAccountLink);
    }


    public void YoutubeLink()
    {
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
    }

    public void FacebookLink()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }

    public void AdsBlock()
    {
        IAPGameConstants.IAP_NoAds();
    }

    public void WatchVideoAdsClicked()
    {
        // The rewarded-watch event is always logged; the AdController switches to OnRewarded only
        // if a UI-tagged object exists.
        GenericSingletonClass<AnalyticsManager>.Instance.rewarded_watch(AnalyticsManager.rewardedstate.FREE_COINS, -1, -1);
        GameObject ui = GameObject.FindGameObjectWithTag("UI");
        if (ui != null)
        {
            AdConstants.currentState = AdConstants.States.OnRewarded;
            ui.GetComponent<AdController>().ChangeState();
        }
    }

    public void multiEnemiesButtonClicked()
    {
        // The gate is per player because the key ends with the current player id: player 17 reads
        // LEVELSUNLOCKED17, which defaults to 0, and 5 or more opens the mode. The check is not
        // the one EpisodeMenuScript uses.
        if (PlayerPrefs.GetInt("LEVELSUNLOCKED" + GameConstants.getCurrentPlayer(), 0) >= 5)
        {
            GameConstants.PlayerStamina = GameConstants.getStamina(GameConstants.getCurrentPlayer());
            GameConstants.Totalwins = 0;
            GameConstants.PlayFirstTime = true;
            UFE.SetCPU(1, false);
            UFE.SetCPU(2, true);
            UFE.gameMode = GameMode.MultiEnimies;


            // Player 14 starts against enemy index 2 and every other player against index 1;
            // enemyIndexUpdate and enemyIndex are kept equal.
            if (GameConstants.getCurrentPlayer() == 14)
            {
                GameConstants.enemyIndexUpdate = 2;
                UFEBridgeScript.instance.enemyIndex = GameConstants.enemyIndexUpdate;
            }
            else
            {
                GameConstants.enemyIndexUpdate = 1;
                UFEBridgeScript.instance.enemyIndex = GameConstants.enemyIndexUpdate;
            }
            UFEBridgeScript.instance.selectMyPlayer();
            UFEBridgeScript.instance.selectEnemy(); 
            UFEBridgeScript.instance.fightMenuCalled();
            UFEBridgeScript.instance.HeaderMenu.SetActive(false);
            // The stored maximum is read, raised by one, reported to Analytics, then saved, as in
            // the episode menu.
            GameConstants.MaximumInfiniteLevelsPlayed = GameConstants.getMaximumInfinteLevelPlayed();
            GameConstants.MaximumInfiniteLevelsPlayed++;
            Analytics.CustomEvent("InfiniteEnemies", new Dictionary<string, object> { { "InfiniteEnemieslevel", GameConstants.MaximumInfiniteLevelsPlayed } });
            GameConstants.saveMaximumInfinteLevelPlayed(GameConstants.MaximumInfiniteLevelsPlayed);
            Debug.Log(GameConstants.MaximumInfiniteLevelsPlayed + "........................KKK");
            Destroy(GameObject.FindGameObjectWithTag("Player1"));
            Destroy(transform.root.gameObject);

        }
        else
        {
            AlertDialogManager.descriptionText = "You have to first complete 5 levels in Level Mode to unlock Infinite Battle";
            Instantiate(Resources.Load("SubMenus/AlertDialog"));
        }
    }

    public void Settings()
    {
        // The header is hidden along with the menu canvas; Menu restores both.
        UFEBridgeScript.instance.HeaderMenu.SetActive(false);
        settingsCanvas.SetActive(true);

        // The Image on the toggle's second child is enabled while sound is on and disabled
        // otherwise, so the toggle needs at least two children.
        if (ControllerScript.isSoundOn()) {
            musicToggle.gameObject.transform.GetChild(1).gameObject.GetComponent<Image>().enabled = true;
        }
        else {
            musicToggle.gameObject.transform.GetChild(1).gameObject.GetComponent<Image>().enabled = false;
        }

        menuCanvas.SetActive (false);
    }

    public void Menu()
    {
        UFEBridgeScript.instance.HeaderMenu.SetActive(true);
        menuCanvas.SetActive (true);
        settingsCanvas.SetActive (false);
    }

    public void PressPlay()
    {
        Debug.Log("///////////////2");
        StartCoroutine("PressPlayDelayTime");
    }

    public IEnumerator PressPlayDelayTime()
    {
        // WaitForSeconds uses scaled time, so the 0.6 second wait only elapses while
        // Time.timeScale is above 0.
        yield return new WaitForSeconds(0.6f);
        // Any existing episode menu is destroyed first so only the new one remains; the new
        // instance's Awake then replaces Share.
        if (EpisodeMenuScript.Share != null)
        {
            Destroy(EpisodeMenuScript.Share.gameObject.transform.root.gameObject);
            Instantiate(Resources.Load("Menus/EpisodeMenu"));
        }
        else
        {
            Instantiate(Resources.Load("Menus/EpisodeMenu"));
        }

		// This menu's root is destroyed last, after the episode menu has been created.
		Destroy(this.transform.root.gameObject);
    }

    public void PressStats()
    {
        UFEBridgeScript.instance.HeaderMenu.SetActive(false);
        Instantiate(Resources.Load("Menus/StatsMenu"));
        Destroy (transform.root.gameObject);
    }

    public void RestorePurchase()
    {
        IAPGameConstants.IAP_RestorePurchases();
    }

    public void CoinsVideoClicked()
    {
        Instantiate(Resources.Load("SubMenus/CoinsVideoDialog"));
    }

    public void ButtonSound(AudioClip ButtonSound)
    {
        BackgroundMusicController.instance.playButtonSound(ButtonSound);
    }
}

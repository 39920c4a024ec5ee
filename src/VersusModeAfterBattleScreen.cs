/*
 * Menu shown after a versus battle. Each button handler first does its local cleanup, such as
 * hiding the banner ad, zeroing the shared tag counters, destroying the stage or the BattleGUI
 * elements, or logging an analytics event. It then hands an Option value to TrySelectOption.
 * Offline, SelectOption applies the option at once; online, the option goes to the local player's
 * controller instead.
 */
using UnityEngine;

public class VersusModeAfterBattleScreen : UFEScreen {
    /// <summary>
    /// The integer value of each member is what passes through TrySelectOption, so reordering the
    /// members changes which screen a given number opens.
    /// </summary>
    protected enum Option {
        RepeatBattle,
        CharacterSelectionScreen,
        StageSelectionScreen,
        MainMenu,
		NextBattle
    }

    private GameObject gameController;

    void Awake() {
        this.gameController = GameObject.FindGameObjectWithTag("GameController");
    }

    public virtual void GoToCharacterSelectionScreen () {
        TrySelectOption((int)Option.CharacterSelectionScreen, UFE.GetLocalPlayer());
    }

    public virtual void GoToMainMenu () {
        GameObject ui = GameObject.FindGameObjectWithTag("UI");

        if (
            (AdConstants.shouldBannerShowInMatch == 1)
            && (ui != null)
        )
        {
            ui.GetComponent<AdController>().HideBannerAd();
        }

        GameConstants.TagCounter = 0;
        GameConstants.TagCounterOp = 0;
        GameConstants.TagFull = false;
        
        // The stage is destroyed before going to the main menu; RepeatBattle does not destroy it.
        Destroy(GameConstants.Stage);
        BattleGUI.Share.DestroyAll ();

        TrySelectOption((int)Option.MainMenu, UFE.GetLocalPlayer());
    }

    public virtual void GoToStageSelectionScreen () {
        GameObject ui = GameObject.FindGameObjectWithTag("UI");

        if (
            (AdConstants.shouldBannerShowInMatch == 1)
            && (ui != null)
        )
        {
            ui.GetComponent<AdController>().HideBannerAd();
        }

        TrySelectOption((int)Option.StageSelectionScreen, UFE.GetLocalPlayer());
    }

    public virtual void RepeatBattle () {
        GameObject ui = GameObject.FindGameObjectWithTag("UI");

        if (
            (AdConstants.shouldBannerShowInMatch == 1)
            && (ui != null)
        )
        {
            ui.GetComponent<AdController>().HideBannerAd();
        }

        GameConstants.TagCounter = 0;
        GameConstants.TagCounterOp = 0;
        GameConstants.TagFull = false;

        BattleGUI.Share.DestroyAll();
        // Players are set again from the current player index and the bridge's enemyIndex before
        // the loading screen reloads the match.
        UFE.SetPlayer1(UFE.config.characters[GameConstants.getCurrentPlayer()]);
        UFE.SetPlayer2(UFE.config.characters[UFEBridgeScript.instance.enemyIndex]);
        GenericSingletonClass<AnalyticsManager>.Instance.button_state(AnalyticsManager.buttonState.RESTART);
        TrySelectOption((int)Option.RepeatBattle, UFE.GetLocalPlayer());
    }

    public virtual void NextBattle() {
        GameConstants.TagCounter = 0;
        GameConstants.TagCounterOp = 0;
        GameConstants.TagFull = false;
        
        Destroy(GameConstants.Stage);
        BattleGUI.Share.DestroyAll ();
        GenericSingletonClass<AnalyticsManager>.Instance.button_state(AnalyticsManager.buttonState.NEXT_OPPONENT);
        TrySelectOption((int)Option.NextBattle, UFE.GetLocalPlayer());
    }

    public override void SelectOption(int option, int player) { 
        switch ((Option)option) {
            case Option.CharacterSelectionScreen: UFE.StartCharacterSelectionScreen(); break;
            case Option.MainMenu:
                // Main menu and next battle restart the background music before switching screens;
                // the other options do not.
                BackgroundMusicController.instance.play (); 
                UFE.StartMainMenuScreen(); 
                break;
            case Option.StageSelectionScreen: UFE.StartStageSelectionScreen(); break;
            case Option.RepeatBattle: UFE.StartLoadingBattleScreen(); break;
            case Option.NextBattle: BackgroundMusicController.instance.play ();
                    UFE.StartNextBattleScreen (); break;
        }
    }

    public virtual void TrySelectOption (int option, int player) {
        // Online, only a request from the local player is forwarded; a call with any other player
        // number does nothing.
        if (UFE.isConnected) {
            int localPlayer = UFE.GetLocalPlayer();
            if (localPlayer == player) {
                UFEController controller = UFE.GetController(localPlayer);
                // Calls RequestOptionSelection(int) on the controller through reflection, matching
                // public instance methods, including inherited ones.
                controller.GetType().GetMethod("RequestOptionSelection", System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.FlattenHierarchy, null, new System.Type[]{ typeof(int) }, null).Invoke(controller, new object[]{ option });
            }
        } else {
            // Offline, the option is applied at once, whatever player number was passed.
            SelectOption(option, player);
        }
    }
}
